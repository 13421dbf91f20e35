/*
 * Design-time collection editor for data series that creates DataSeriesItem entries and allows
 * single selection only; before listing the items it records how many categories the edited
 * series' collection holds.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Dalrivex.Charting.Design
{
	internal class DataSeriesEditor : CustomCollectionEditor
	{
		public DataSeriesEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(DataSeriesItem);
		}

		/// <summary>
		/// Stays zero until GetItems is given a DataSeries value, and keeps its last count when a
		/// later value is not a DataSeries.
		/// </summary>
		int m_nCategoriesCount = 0;
		protected override object[] GetItems(object editValue)
		{
			DataSeries pDataSeries = editValue as DataSeries;
			if (pDataSeries != null)
				m_nCategoriesCount = pDataSeries.Collection.CategoriesCount;
			
			return base.GetItems(editValue);
		}
	
		protected override bool CanSelectMultipleInstances() { return false; }
	}
}
