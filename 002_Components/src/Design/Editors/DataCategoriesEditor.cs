/*
 * Design-time collection editor for data categories: it makes new entries as DataCategoriesItem,
 * lets only one item be selected at a time, and EditValue simply passes through to the base
 * editor.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Dalrivex.Charting.Design 
{
	internal class DataCategoriesEditor : CustomCollectionEditor
	{
		public DataCategoriesEditor(Type type) : base(type)
		{
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			
			return base.EditValue (context, provider, value);
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(DataCategoriesItem);
		}

		protected override bool CanSelectMultipleInstances() { return false; }
	}
}
