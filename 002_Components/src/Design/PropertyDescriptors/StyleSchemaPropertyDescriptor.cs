/*
 * Writable string property descriptor for FlashChart: setting a string loads it as the chart's
 * style, marks the chart's designer dirty and refreshes its design-time HTML, while getting
 * returns the last string stored by this descriptor instance rather than reading it from the
 * chart.
 */
using System;
using System.ComponentModel;

namespace Dalrivex.Charting.Design
{
	internal class StyleSchemaPropertyDescriptor : PropertyDescriptor
	{
		public StyleSchemaPropertyDescriptor(string name, Attribute[] attrs) : base(name, attrs)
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
			return m_pValue;
		}

		public override void SetValue(object component, object value)
		{
			string pValue = value as string;
			FlashChart pChart = component as FlashChart;
			
			// The assignment is ignored unless the value is a string and the component is a
			// FlashChart with a designer; the stored string then stays as it was, which is null
			// before any accepted set.
			if(pValue != null && pChart != null && pChart.Designer != null)
			{
				m_pValue = pValue;
				pChart.LoadStyle(m_pValue);
				pChart.Designer.IsDirty = true;
				pChart.Designer.UpdateDesignTimeHtml();
			}
		}

		string m_pValue;
	}
}
