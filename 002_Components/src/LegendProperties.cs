using System.ComponentModel;
using System.Drawing;
using System.EnterpriseServices;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using System.Runtime.InteropServices;
using System.Web.UI;
using Dalrivex.Charting.Design;

namespace Dalrivex.Charting
{
	/// <summary>
	/// Represents chart legend.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ConstructionEnabled(false)]
	public class LegendProperties : BaseProperties
	{
		/// <summary>
		/// The sub-objects are created only here. Border, Font and Background have no setters, so
		/// callers always edit these instances. The border starts gray.
		/// </summary>
		public LegendProperties()
		{
			m_pBorderProps = new LineProperties();
			m_pBorderProps.Color = Color.Gray;
			m_pAreaProps = new AreaProperties();
			m_pFontSettings = new FontSettings();
		}

		/// <summary>
		/// Gets or sets the placement of the chart legend.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		Description("The position of chart legend.")
		]
		public LegendPlacement Placement
		{
			// The constructor never sets this field, so a new legend starts at Right.
			get{ return m_nPlacement; }
			set{ m_nPlacement = value; }
		}	
			
		/// <summary>
		/// Gets the object, reprsenting border of the chart legend.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The border properties of chart legend.")
		]
		public LineProperties Border
		{
			get{ return m_pBorderProps; }
		}
		
		/// <summary>
		/// Gets the object, representing the font of chart legend.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of legend item labels.")
		]
		public FontSettings Font
		{
			get{ return m_pFontSettings; }
		}
		
		/// <summary>
		/// Gets the background of chart legend.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The background properties of chart legend.")
		]
		public AreaProperties Background
		{
			get{ return m_pAreaProps; }
		}
		
		protected LegendPlacement			m_nPlacement;
		protected LineProperties	        m_pBorderProps;
		protected AreaProperties			m_pAreaProps;
		protected FontSettings				m_pFontSettings;
	}
}
