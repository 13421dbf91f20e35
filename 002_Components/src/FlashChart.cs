/*
 * Web control that holds a chart's type, styling settings and data, and renders by writing the
 * string returned by PreRender() to the response. Setting Type swaps the view and legend objects
 * for the classes matching that chart kind. Heading, Legend and View expose the Properties of the
 * current objects. DataBind hands DataSource and DataMember to the Data object. View state stores
 * the chart settings as serialized text next to the base control state. The pixel and twip size
 * properties require Width and Height in pixel units.
 */
#undef _DEBUG
#define FLASH_CHART

using System;
using System.IO;
using System.Runtime.InteropServices;

using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Windows.Forms;

using Dalrivex.Charting.Components;
using Dalrivex.Charting.Design;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting
{
	[DefaultProperty("ID"), ClassInterface(ClassInterfaceType.AutoDual), ToolboxData("<{0}:FlashChart runat=server> </{0}:FlashChart>"), Designer(typeof(Dalrivex.Charting.Design.FlashChartDesigner))]
	public partial class FlashChart : WebControl
	{
		/// <summary>
		/// Writes the chart settings to text in SaveViewState and reads them back in LoadViewState.
		/// </summary>
		private ChartSerializer m_pSerializer;

		private Data m_pData;   
		private unsafe SWFBuilder* m_pSWFBuilder;

		/// <summary>
		/// Kept unsigned; the FrameRate setter stores only absolute values.
		/// </summary>
		private uint m_nFrameRate;

		private ChartType m_nType;
		private AreaSettings m_pBG;
		private LineProperties m_pBorder;
		private MarginSettings m_pMargins;
		private CHeading m_pHeading;
		private CViewLegend m_pLegend;
		/// <summary>
		/// Replaced by the Type setter with the view class for the chosen chart kind; the previous
		/// instance is passed to the new one's constructor.
		/// </summary>
		private CNonAxisView m_pView;
		private object m_pDataSource;
		private string m_pDataMember;

		private string m_pMovieUrl;
		private FlashQuality m_nQuality;
		private bool m_bLoop;
		private bool m_bPlay;
		private bool m_bMenu;

		/// <summary>
		/// Schema name passed to m_pSerializer.SerializeViewState when view state is saved.
		/// </summary>
		internal string m_pSchemaName;
		private FlashChartDesigner m_pDesigner;

		[
			Description("The desired frame rate of the flash movie."),
			Category("Flash"),
			NotifyParentProperty(true),
			Browsable(true)
		]
		public int FrameRate
		{
			get 
			{
				return (int)m_nFrameRate;
			}
			set 
			{
				// A negative rate is stored as its absolute value, so -24 becomes 24; int.MinValue
				// makes Math.Abs throw OverflowException.
				m_nFrameRate = (uint)Math.Abs(value);
			}
		}

		[
			Description("The type of the chart."),
			Category("Charting"),
			NotifyParentProperty(true),
			Browsable(true)
		]
		public ChartType Type
		{
			get 
			{
				return m_nType;
			}
			set 
			{
				// The value is stored even if it is not a defined ChartType; the default branch
				// then still builds a column view.
				m_nType = value;

				CNonAxisView pOldView = m_pView;
				CViewLegend	pOldLegend = m_pLegend;

				// Each branch builds a new view and legend from the previous instances. The line
				// kinds get CLineViewLegend and all other kinds get CViewLegend. Column and any
				// undefined value share the default branch.
				switch (value)
				{
					case ChartType.Area:
						m_pView = new CSimpleAreaView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.AreaSum:
						m_pView = new CSumAreaView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.AreaNormalizedSum:
						m_pView = new CNormSumAreaView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.Column:
					default:
						m_pView = new CSimpleColumnView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.ColumnSum:
						m_pView = new CSumColumnView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.ColumnNormalizedSum:
						m_pView = new CNormSumColumnView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.Line:
						m_pView = new CSimpleLineView(pOldView);
						m_pLegend = new CLineViewLegend(pOldLegend);
						break;
					case ChartType.LineSum:
						m_pView = new CSumLineView(pOldView);
						m_pLegend = new CLineViewLegend(pOldLegend);
						break;
					case ChartType.LineNormalizedSum:
						m_pView = new CNormSumLineView(pOldView);
						m_pLegend = new CLineViewLegend(pOldLegend);
						break;
					case ChartType.Pie:
						m_pView = new CPieView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.Row:
						m_pView = new CSimpleRowView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.RowSum:
						m_pView = new CSumRowView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
					case ChartType.RowNormalizedSum:
						m_pView = new CNormSumRowView(pOldView);
						m_pLegend = new CViewLegend(pOldLegend);
						break;
				}
			}
		}

		[
			Description("The background settings of the chart."),
			Category("Charting"),
			NotifyParentProperty(true),
			Browsable(true),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter(typeof(NoTitleExpandableObjectConverter))
		]
		public AreaSettings Background
		{
			get { return m_pBG; }
		}

		[
			Description("The settings of the chart border."),
			Category("Charting"),
			NotifyParentProperty(true),
			Browsable(true),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter(typeof(NoTitleExpandableObjectConverter))
		]
		public LineProperties Border
		{
			get { return m_pBorder; }
		}

		[
			Description("Margin values for all the constituents of the chart."),
			Category("Charting"),
			NotifyParentProperty(true),
			Browsable(true),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter(typeof(NoTitleExpandableObjectConverter))
		]
		public MarginSettings Margins
		{
			get { return m_pMargins; }
		}

		[
			Description("The properties of the chart heading."),
			Category("Charting"),
			NotifyParentProperty(true),
			Browsable(true),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter(typeof(NoTitleExpandableObjectConverter))
		]
		public HeadingProperties Heading
		{
			get { return m_pHeading.Properties; }
		}

		[
			Description("The properties of the chart legend."),
			Category("Charting"),
			NotifyParentProperty(true),
			Browsable(true),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter(typeof(NoTitleExpandableObjectConverter))
		]
		public LegendProperties Legend
		{
			// Read from the current m_pLegend; a reference obtained before a Type change belongs
			// to the replaced legend object.
			get { return m_pLegend.Properties; }
		}

		[
			Description("The properties of the chart view."),
			Category("Charting"),
			NotifyParentProperty(true),
			Browsable(true),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter(typeof(NoTitleExpandableObjectConverter))
		]
		public ViewProperties View
		{
			// Read from the current m_pView; a reference obtained before a Type change belongs to
			// the replaced view object.
			get { return m_pView.Properties; }
		}

		[
			Description("The chart data."),
			Category("Data"),
			NotifyParentProperty(true),
			Browsable(true),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter(typeof(NoTitleExpandableObjectConverter))
		]
		public Data Data
		{
			get 
			{
				return m_pData;
			}
		}

		/// <summary>
		/// At design time DataSourcePropertyDescriptor.SetValue writes the bound expression string
		/// into this property.
		/// </summary>
		public object DataSource
		{
			get { return m_pDataSource; }
			set 
			{
				m_pDataSource = value;
			}
		}

		[
			Description("The data member."),
			Category("Data"),
			NotifyParentProperty(true),
			Browsable(true),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
			TypeConverter(typeof(DataMemberConverter))
		]
		public string DataMember
		{
			get { return m_pDataMember; }
			set 
			{
				m_pDataMember = value;
			}
		}

		[
			Description("Location (URL) of the movie to be loaded."),
			Browsable(true),
		 	Category("Flash"),
			NotifyParentProperty(true),
			Bindable(true),
			Editor(typeof(UrlEditor), typeof(UITypeEditor))
		]
		public string MovieUrl
		{
			get 
			{
				return m_pMovieUrl; 
			}
			set 
			{ 
				// The file is deleted before the new URL is stored, so CurrentMoviePath() runs
				// while m_pMovieUrl still holds the old value. File.Delete does not throw when the
				// file is absent. Outside design mode nothing is deleted.
				if (Site != null && Site.DesignMode)
					File.Delete(CurrentMoviePath());
				m_pMovieUrl = value; 
			}
		}
		
		[
			Description("Playback quality. Low is faster. High is better graphics."),
			Browsable(true),
			Category("Flash"),
			NotifyParentProperty(true)
		]
		public FlashQuality Quality
		{
			get 
			{
				return m_nQuality;
			}
			set 
			{
				m_nQuality = value;
			}
		}

		[
			Description("Begins playing movie immediately after loading."),
			Browsable(true),
			Category("Flash"),
			NotifyParentProperty(true)
		]
		public bool Play
		{
			get 
			{
				return m_bPlay;
			}
			set 
			{
				m_bPlay = value;
			}
		}

		[
			Description("Repeats movie play indefinitely."),
			Browsable(true),
			Category("Flash"),
			NotifyParentProperty(true)
		]
		public bool Loop
		{
			get 
			{
				return m_bLoop;
			}
			set 
			{
				m_bLoop = value;
			}
		}

		[
			Description("True displays full Flash menu. False displays only the About Flash option."),
			Browsable(true),
			Category("Flash"),
			NotifyParentProperty(true)
		]
		public bool Menu
		{
			get 
			{
				return m_bMenu;
			}
			set 
			{
				m_bMenu = value;
			}
		}

		public override void DataBind()
		{
			base.DataBind();
			// base.DataBind runs first, so data-binding expressions have assigned DataSource and
			// DataMember before they are handed to Data.SetDataBinding.
			Data.SetDataBinding(DataSource, this.DataMember);
		}

		public override void Dispose()
		{
			base.Dispose();
			Destroy();
		}

		protected override void Render(HtmlTextWriter output)
		{
			// The base Render is not called, so WebControl writes no outer tag or style
			// attributes; the whole output is the PreRender() string.
			output.Write(PreRender());
		}

		protected override object SaveViewState()
		{
			object[] state;
			StringWriter sw = new StringWriter();
			try 
			{
				m_pSerializer.SerializeViewState(sw, m_pSchemaName);
			}
			finally
			{
				// Closing a StringWriter keeps its buffer, so sw.ToString() afterwards still
				// returns the serialized text.
				sw.Close();
			}

			// Slot 0 holds the base control state and slot 1 the serialized chart text;
			// LoadViewState expects this same layout.
			state = new Object[2] {base.SaveViewState(), sw.ToString()};
			return state;
		}

		protected override void LoadViewState(object savedState)
		{
			Object[] state = savedState as Object[];
			if (savedState != null)
			{
				// Each slot is restored only when non-null, with the base state before the chart
				// settings.
				if (state[0] != null)
				{
					base.LoadViewState(state[0]);
				}

				if (state[1] != null)
				{
					StringReader sr = new StringReader(state[1] as string);
					try
					{
						m_pSerializer.DeserializeViewState(sr);
					}
					finally
					{
						sr.Close();
					}
				}
			}
		}

		/// <summary>
		/// Null unless a designer has been assigned; DataSourcePropertyDescriptor ignores charts
		/// whose Designer is null.
		/// </summary>
		internal FlashChartDesigner Designer
		{
			get { return m_pDesigner; }
			set { m_pDesigner = value; }
		}

		internal int WidthInPixels
		{
			get
			{
				Unit width = Width;
				// Only pixel units are accepted; percentage or em widths throw
				// ApplicationException. The setter stores the absolute value as pixels.
				if (width.Type != UnitType.Pixel)
					throw new ApplicationException("Width must be given in pixels.");
				return (int)Width.Value;
			}

			set
			{
				Width = Unit.Pixel(Math.Abs(value));
			}
		}

		internal int WidthInTwips
		{
			// Uses 20 twips per pixel. The setter divides with integer truncation, so setting 1010
			// twips stores 50 pixels and the getter then returns 1000.
			get { return WidthInPixels * 20; }
			set { WidthInPixels = value / 20; }
		}

		internal int HeightInPixels
		{
			get
			{
				Unit height = Height;
				// Same rule as WidthInPixels: a non-pixel height throws, and the setter stores the
				// absolute value.
				if (height.Type != UnitType.Pixel)
					throw new ApplicationException("Height must be given in pixels.");
				return (int)Height.Value;
			}

			set
			{
				Height = Unit.Pixel(Math.Abs(value));
			}
		}

		internal int HeightInTwips
		{
			// Same 20-to-1 conversion as WidthInTwips, with the same truncation when set.
			get { return HeightInPixels * 20; }
			set { HeightInPixels = value / 20; }
		}
	}
}
