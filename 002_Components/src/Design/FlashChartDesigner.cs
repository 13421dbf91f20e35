/*
 * Provides design-time support for the chart control. The designer finds the component named by
 * the DataSource binding, turns it into an enumerable, and feeds three sample rows into the chart
 * to render its preview HTML. Property filtering hides the inherited style properties and adds the
 * StyleSchema and DataSource descriptors. The converters turn space-separated number strings into
 * double arrays and blank the summary text of expandable objects. The collection editor marks the
 * selected chart's designer dirty and redraws its preview after a grid edit or an OK click.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Dalrivex.Charting.Design
{		
	internal class FlashChartDesigner : ControlDesigner, IDataSourceProvider
	{
		#region IDataSourceProvider Members

		/// <summary>
		/// Returns the container component whose name equals the DataSource binding expression. A
		/// missing binding, expression, site, container or matching component gives null.
		/// </summary>
		public virtual object GetSelectedDataSource()
		{
			object ds = null;
			DataBinding binding = DataBindings["DataSource"];
			if (binding != null)
			{
				string expr = binding.Expression;
				if (expr != null)
				{
					ISite site = Component.Site;
					if (site != null)
					{
						IContainer container =
							site.GetService(typeof(IContainer)) as IContainer;
						if (container != null)
						{
							ds = container.Components[expr];
						}
					}
				}
			}
			return ds;
		}

		/// <summary>
		/// Readers are returned as they are and a DataTable is wrapped in a DataView. A DataSet
		/// needs the chart's DataMember to pick a table; a null DataMember, a missing table or any
		/// other source type gives null.
		/// </summary>
		public virtual IEnumerable GetResolvedSelectedDataSource()
		{
			object ds = GetSelectedDataSource();
			if (ds != null)
			{
				OleDbDataReader odr = ds as OleDbDataReader;
				if (odr != null) return odr;
				SqlDataReader sdr = ds as SqlDataReader;
				if (sdr != null) return sdr;
				DataTable dt = ds as DataTable;
				if (dt != null) return new DataView(dt);
				DataSet data = ds as DataSet;
				if (data != null)
				{
					if (((FlashChart)Component).DataMember == null)
						return null;
					dt = data.Tables[((FlashChart)Component).DataMember];
					if (dt != null) return new DataView(dt);
				}
			}
			return null;
		}

		public override string GetDesignTimeHtml()
		{
            FlashChart ch = Component as FlashChart;

            if (ch != null)
            {
                // Links the chart to this designer once, so the collection editor below can reach
                // it through the Designer property.
                if (ch.Designer == null) ch.Designer = this;
                object data = GetDesignTimeDataSource();


                // When no source resolves, the chart is rendered without rebinding its data.
                if (data != null)
                    ch.Data.SetDataBinding(data, "");

                return ch.PreRender();
            }

            return "";
        }

		public override void OnComponentChanged(object sender, ComponentChangedEventArgs ce)
		{
			// Redraws the preview on every component change, before the change is passed on to the
			// base designer.
			UpdateDesignTimeHtml();
			base.OnComponentChanged(sender, ce);
		}

		public void OnDataSourceChanged()
		{
			OnBindingsCollectionChanged("DataSource");
		}

		protected override void PreFilterProperties(IDictionary properties)
		{
			// The base call runs first, so the inherited entries exist before six are removed.
			// DataSource is set through the indexer, so it replaces an existing entry or adds a
			// new one.
			base.PreFilterProperties (properties);
			properties.Remove("BackColor");
			properties.Remove("BorderColor");
			properties.Remove("BorderStyle");
			properties.Remove("BorderWidth");
			properties.Remove("Font");
			properties.Remove("ForeColor");

			properties.Add("StyleSchema",
				new StyleSchemaPropertyDescriptor("StyleSchema", new Attribute[] {
					new CategoryAttribute("Charting"),
					new EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor)),
					new DescriptionAttribute("Xml file containing style schema for a chart.")
				}));
			properties["DataSource"] = new DataSourcePropertyDescriptor("DataSource",
				new Attribute[] {
					new BrowsableAttribute(true),
					new CategoryAttribute("Data"),
					new BindableAttribute(true),
					new TypeConverterAttribute(typeof(System.Web.UI.Design.DataSourceConverter)),
					new DescriptionAttribute("The data source of the chart."),
					new PersistenceModeAttribute(PersistenceMode.Attribute),
					new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)
				});
		}

		protected IEnumerable GetDesignTimeDataSource()
		{
			IEnumerable source = GetResolvedSelectedDataSource();
			if (source != null)
			{
				// Builds a sample table from the shape of the resolved source and takes three
				// design-time rows from it.
				DataTable data = DesignTimeData.CreateSampleDataTable(source);
				if (data != null)
				{
					return DesignTimeData.GetDesignTimeDataSource(
						data, 3);	
				}
			}
			return null;
		}
		#endregion
	}



	internal class DoubleArrayConverter : ArrayConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			if (sourceType.Equals(typeof(string))) {
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType.Equals(typeof(double[]))) {
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			string s = value as string;
			if (s != null) {
				string[] strArray = s.Split(new char[]{' '});
				int len = strArray.Length;
				double[] result = new double[len];
				for (int i = 0; i < len; i+=1) {
					result[i] = Convert.ToDouble(strArray[i]);
				}
				return result;
			}

			return base.ConvertFrom(context, culture, value);
		}
	}


	internal class NoTitleExpandableObjectConverter : ExpandableObjectConverter {
		/// <summary>
		/// A string target yields an empty string, so the property grid shows no summary beside the
		/// expandable node. Other targets go to the base converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if (destinationType.Equals(typeof(string))) {
				return "";
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	internal class CustomCollectionEditor : System.ComponentModel.Design.CollectionEditor 
	{
		public CustomCollectionEditor(Type type) : base(type)
		{
		}

		protected override CollectionForm CreateCollectionForm() 
		{
			// Hooks the built form's controls. Property-grid edits and the button whose
			// DialogResult is OK both trigger a refresh.
			CollectionForm cf = base.CreateCollectionForm();	
			foreach (System.Windows.Forms.Control c in cf.Controls) 
			{
				PropertyGrid pg = c as PropertyGrid;
				if (pg != null) 
				{
					pg.PropertyValueChanged += new PropertyValueChangedEventHandler(this.OnPropertyChanged);
				} 
				else 
				{
					System.Windows.Forms.Button b = c as System.Windows.Forms.Button;
					if (b != null) 
					{
						if (b.DialogResult == DialogResult.OK) 
						{
							b.Click += new EventHandler(this.OnOKClicked);
						}
					}
				}
			}
			return cf;
		}

		private void OnPropertyChanged(object obj, PropertyValueChangedEventArgs e) 
		{
			ISelectionService ss = GetService(typeof(ISelectionService)) as ISelectionService;
			if (ss != null) 
			{
				// The primary selection is cast directly to FlashChart. The designer is then
				// flagged dirty and its preview redrawn.
				FlashChart fc = (FlashChart)ss.PrimarySelection;
				if (fc != null && fc.Designer != null) 
				{
					fc.Designer.IsDirty = true;
					fc.Designer.UpdateDesignTimeHtml();
				}
			}
		}

		/// <summary>
		/// Does the same as OnPropertyChanged, so closing with OK refreshes the preview even when
		/// no grid value changed.
		/// </summary>
		private void OnOKClicked(object obj, EventArgs e) 
		{
			ISelectionService ss = GetService(typeof(ISelectionService)) as ISelectionService;
			if (ss != null) 
			{
				FlashChart fc = (FlashChart)ss.PrimarySelection;
				if (fc != null && fc.Designer != null) 
				{
					fc.Designer.IsDirty = true;
					fc.Designer.UpdateDesignTimeHtml();
				}
			}
		}
	}
}
