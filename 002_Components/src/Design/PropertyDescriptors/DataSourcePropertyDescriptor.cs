/*
 * Design-time property descriptor that shows FlashChart's DataSource as an editable string, stored
 * as the expression of the designer's "DataSource" data binding. GetValue reads that expression.
 * SetValue writes the string to the chart, then adds, updates or removes the binding. It then
 * tells the designer that the data source changed and refreshes the design-time HTML.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.Design;

namespace Dalrivex.Charting.Design
{
	internal class DataSourcePropertyDescriptor : PropertyDescriptor
	{
		public DataSourcePropertyDescriptor(string name, Attribute[] attrs) : base(name, attrs)
		{
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override Type ComponentType
		{
			get { return typeof(FlashChart); }
		}

		public override Type PropertyType
		{
			get { return typeof(string); }
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}
 
		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return true;
		}

		public override object GetValue(object component)
		{
			FlashChart pChart = component as FlashChart;
			if(pChart != null && pChart.Designer != null)
			{
				DataBinding pBinding = pChart.Designer.DataBindings["DataSource"];
				if (pBinding != null)
					return pBinding.Expression;
			}
			// An empty string stands for no chart, no designer or no binding.
			return "";
		}

		public override void SetValue(object component, object value)
		{
			string pValue = value as string;
			FlashChart pChart = component as FlashChart;
			
			// Non-string values, other components and charts without a designer are ignored, and
			// nothing changes.
			if(pValue != null && pChart != null && pChart.Designer != null)
			{	
				pChart.DataSource = pValue;

				if(pValue.Length > 0)
				{
					DataBinding pBinding = pChart.Designer.DataBindings["DataSource"];
					if (pBinding == null)
						pBinding = new DataBinding("DataSource", typeof(object), pValue);
					else 
						pBinding.Expression = pValue;
					// Runs for both new and edited bindings; DataBindingCollection is keyed by
					// property name, so re-adding an existing binding leaves a single entry.
					pChart.Designer.DataBindings.Add(pBinding);
				}
				else
					pChart.Designer.DataBindings.Remove("DataSource");

				// These calls come after the binding change, so the designer sees the updated
				// bindings when it is notified.
				pChart.Designer.OnDataSourceChanged();
				pChart.Designer.IsDirty = true;
				pChart.Designer.UpdateDesignTimeHtml();
			}
		}
	}
}
