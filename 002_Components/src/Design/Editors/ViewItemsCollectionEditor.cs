/*
 * Design-time collection editor whose new entries are ViewItemProperties objects, with only one
 * entry selectable at a time.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Dalrivex.Charting.Design
{
	internal class ViewItemsCollectionEditor : CustomCollectionEditor
	{
		public ViewItemsCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(ViewItemProperties);
		}

		protected override bool CanSelectMultipleInstances() { return false; }
	}
}
