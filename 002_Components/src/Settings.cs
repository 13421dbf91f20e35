/*
 * Defines the setting objects that describe a chart's look: colors, fonts, fills, margins,
 * animation timing, and enable-switch groups for labels, headings, lines, ticks and axes. Simple
 * values are fields behind get/set properties, and many setters store the absolute value of what
 * they are given. Composite groups such as AxisProperties create their sub-objects in their
 * constructors and expose them through get-only properties, so callers change those objects in
 * place rather than replace them. Internal InTwips properties scale the stored integers by a fixed
 * factor and truncate on the way back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.Web.UI;
using Dalrivex.Charting.Design;

namespace Dalrivex.Charting
{
    /// <summary>
    /// AutoDual gives COM clients a class interface with both dispatch and vtable access. Most
    /// classes below carry this same pair of attributes.
    /// </summary>
    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class BaseSettings
    {
        /// <summary>
        /// The internal constructor means only code in this assembly can create or derive from
        /// BaseSettings.
        /// </summary>
        internal BaseSettings()
        {
            
        }
    }

    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class ColorSettings : BaseSettings    
    {		        
        /// <summary>
        /// Protected so that subclasses such as AreaSettings can replace the black default in their
        /// own constructors.
        /// </summary>
        protected System.Drawing.Color m_Color;

        public ColorSettings()
        {
            m_Color = System.Drawing.Color.Black;
        }

        [Description("The color of a chart element."),
            Browsable(true),
            NotifyParentProperty(true)]
        public System.Drawing.Color Color {
            get{ return m_Color; }
            set{ m_Color = value; }
        }

    }
    

    [ ClassInterface(ClassInterfaceType.AutoDual)]
    public class FontSettings : ColorSettings 
    {

        protected String m_pName;
        protected bool m_bBold;
        protected bool m_bItalic;
        protected int m_nHeight;

        /// <summary>
        /// Defaults to Arial at height 12; Bold and Italic keep their false defaults.
        /// </summary>
        public FontSettings()
        {
            m_pName = "Arial";
            m_nHeight = 12;
        }

        [Description("The height of the font."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Height{
            get{ return m_nHeight; }
            // A negative height is stored positive, so -14 becomes 14.
            set{ m_nHeight = Math.Abs(value); }
        }

        [Description("The face name of the font"),
            Browsable(true),
            NotifyParentProperty(true)]
        public String Name{
            get{ return m_pName; }
            set{ m_pName = value; }
        }

        [Description("The italic style of a font."),
            Browsable(true),
            NotifyParentProperty(true)]
        public bool Italic {
            get{ return m_bItalic; }
            set{ m_bItalic = value; }
        }

        [Description("The bold style of the font"),
            Browsable(true),
            NotifyParentProperty(true)]
        public bool Bold {
            get{ return m_bBold; }
            set{ m_bBold = value; }
        }

        /// <summary>
        /// Scales by 16, while the other InTwips properties in this file use 20. A height of 12
        /// reads as 192, and setting 200 stores 200 / 16 = 12, so the remainder is lost.
        /// </summary>
        internal int HeightInTwips {
            get{ return m_nHeight * 16; }
            set{ m_nHeight = value / 16; }
        }
    }
    



    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class AreaSettings : ColorSettings 
    {
        /// <summary>
        /// The second color of the fill. Both colors start white, replacing the black set by
        /// ColorSettings.
        /// </summary>
        protected System.Drawing.Color m_SecondaryColor;
        /// <summary>
        /// Not set in the constructor, so it starts as the zero value of FillType.
        /// </summary>
        protected FillType m_nFillStyle;

        public AreaSettings()
        {
            m_Color = System.Drawing.Color.White;
            m_SecondaryColor = System.Drawing.Color.White;
        }

        [Description("The secondary fill color of gradient fill."),
            Browsable(true),
            NotifyParentProperty(true)]
        public System.Drawing.Color SecondaryColor {
            get{ return m_SecondaryColor; }
            set{ m_SecondaryColor = value; }
        }

        [Description("The fill style of the chart element."),
            Browsable(true),
            NotifyParentProperty(true)]
        public FillType FillStyle {
            get{ return m_nFillStyle; }
            set{ m_nFillStyle = value; }
        }
    }
    



    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class MarginSettings : BaseSettings 
    {
        protected int m_nTop;
        protected int m_nRight;
        protected int m_nBottom;
        protected int m_nLeft;
        protected int m_nHeadingView;
        protected int m_nLegendView;

        public MarginSettings()
        {
            // Every margin, including the gaps around the heading and the legend, starts at 10.
            m_nTop = m_nRight = m_nBottom = m_nLeft = 10;
            m_nHeadingView = m_nLegendView = 10;
        }

        [Description("The top margin of a chart."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Top {
            get{ return m_nTop; }
            // Each margin setter stores the absolute value: -5 is kept as 5, and Top, together
            // with TopInTwips, never leaves a negative value in the field.
            set{ m_nTop = Math.Abs(value); }
        }

        [Description("The right margin of a chart."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Right {
            get{ return m_nRight; }
            set{ m_nRight = Math.Abs(value); }
        }

        [Description("The bottom margin of a chart."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Bottom {
            get{ return m_nBottom; }
            set{ m_nBottom = Math.Abs(value); }
        }

        [Description("The left margin of a chart."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Left {
            get{ return m_nLeft; }
            set{ m_nLeft = Math.Abs(value); }
        }

        [Description("The width of margin between heading and view."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int HeadingView {
            get{ return m_nHeadingView; }
            set{ m_nHeadingView = Math.Abs(value); }
        }

        [Description("The width of margin between view and legend."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int LegendView {
            get{ return m_nLegendView; }
            set{ m_nLegendView = Math.Abs(value); }
        }

        /// <summary>
        /// Multiplies by 20, so the default 10 reads as 200. The setter divides with truncation
        /// toward zero before taking the absolute value: -30 gives -1 and is stored as 1, and 219
        /// is stored as 10.
        /// </summary>
        internal int TopInTwips {
            get{ return m_nTop * 20; }
            set{ m_nTop = Math.Abs(value / 20); }
        }

        internal int RightInTwips {
            get{ return m_nRight * 20; }
            set{ m_nRight = Math.Abs(value / 20); }
        }

        internal int BottomInTwips {
            get{ return m_nBottom * 20; }
            set{ m_nBottom = Math.Abs(value / 20); }
        }

        internal int LeftInTwips {
            get{ return m_nLeft * 20; }
            set{ m_nLeft = Math.Abs(value / 20); }
        }

        internal int HeadingViewInTwips {
            get{ return m_nHeadingView * 20; }
            set{ m_nHeadingView = value / 20; }
        }

        /// <summary>
        /// Same factor of 20: a LegendView of 10 reads as 200, and setting 45 stores 2.
        /// </summary>
        internal int LegendViewInTwips {
            get{ return m_nLegendView * 20; }
            set{  m_nLegendView = Math.Abs(value / 20);}
        }
        
    }

    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class AnimationSettings : BaseSettings
    {        
        /// <summary>
        /// Start keeps the default 0 and End starts at 2, so by default an element animates from
        /// the movie beginning up to time 2. Both values are stored as given.
        /// </summary>
        protected double m_fStart;
        protected double m_fEnd;

        public AnimationSettings()
        {
            m_fEnd = 2;
        }

        [Description("The time at which the animation of an element begins (relatively to the movie beginning)."),
            Browsable(true),
            NotifyParentProperty(true)]
        public double Start {
            get{ return m_fStart; }
            set{ m_fStart = value; }
        }

        [Description("The time at which the animation of an element stops (relatively to the movie beginning)."),
            Browsable(true),
            NotifyParentProperty(true)]
        public double End {
            get{ return m_fEnd; }
            set{ m_fEnd = value; }
        }
    }

    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class LabelsAnimationSettings : AnimationSettings
    {
        /// <summary>
        /// Holds the zero value of LabelsAnimation until it is set.
        /// </summary>
        protected LabelsAnimation m_nType;

        [ Description("Text labels animation type."),
            Browsable(true),
            NotifyParentProperty(true)]
        public LabelsAnimation Type {
            get{ return m_nType; }
            set{ m_nType = value; }
        }
    }


    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class AxisAnimationSettings : AnimationSettings
    {

        /// <summary>
        /// Holds the zero value of AxisAnimation until it is set.
        /// </summary>
        protected AxisAnimation m_nType;

        [Description("The animation type of the chart axis."),
            Browsable(true),
            NotifyParentProperty(true)]
        public AxisAnimation Type {
            get{ return m_nType; }
            set{ m_nType = value; }
        }
    }
    


    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class ViewAnimationSettings : AnimationSettings
    {                
        /// <summary>
        /// Holds the zero value of ViewAnimation until it is set.
        /// </summary>
        protected ViewAnimation m_nType;

        [Description("The animation type of the chart view."),
            Browsable(true),
            NotifyParentProperty(true)]
        public ViewAnimation Type {
            get{ return m_nType; }
            set{ m_nType = value; }
        }
    }


    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class BaseProperties : BaseSettings
    {
        protected bool m_bEnabled;

        public BaseProperties()
        {
            // Elements start enabled; every class derived from BaseProperties inherits this
            // default.
            m_bEnabled = true;
        }

        [ Description("Indicates whether the element on which these properties are applied is enabled."),
            Browsable(true),
            NotifyParentProperty(true)]
        public bool Enabled {
            get{ return m_bEnabled; }
            set{ m_bEnabled = value; }
        }
    }
    


    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class AreaProperties : AreaSettings
    {
        /// <summary>
        /// AreaProperties derives from AreaSettings to get the colors and fill, so it cannot also
        /// inherit BaseProperties. It therefore carries its own Enabled flag, which also starts
        /// true.
        /// </summary>
        protected bool m_bEnabled;

        public AreaProperties()
        {
            m_bEnabled = true;
        }

        [ Description("Indicates whether the element on which these properties are applied is enabled."),
            Browsable(true),
            NotifyParentProperty(true)]
        public bool Enabled {
            get{ return m_bEnabled; }
            set{ m_bEnabled = value; }
        }
    }
    

    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class LabelProperties : BaseProperties
    {
        protected LabelsAnimationSettings m_pAnimationSettings;
        protected FontSettings m_pFontSettings;
        protected String m_pPrefix;
        protected String m_pSuffix;
        protected LabelsRotationMode m_nRotationMode;
        protected int m_nRotationAngle;

        /// <summary>
        /// The public constructor gives each instance a fresh FontSettings at Arial 12.
        /// </summary>
        public LabelProperties() : this(new FontSettings())
        {
        }

        /// <summary>
        /// The FontSettings passed in is stored as the same reference. Two LabelProperties built on
        /// one object therefore share every font change.
        /// </summary>
        internal LabelProperties(FontSettings font)
        {
            m_pAnimationSettings = new LabelsAnimationSettings();
            m_pFontSettings = font;
            // Prefix and suffix start as empty strings rather than null.
            m_pPrefix = "";
            m_pSuffix = "";
        }

        [Description("The animation settings of text labels."),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public LabelsAnimationSettings Animation {
            // Get-only: the animation object made in the constructor lasts as long as this
            // instance. The designer edits it in place as an expandable inner property.
            get{ return m_pAnimationSettings; }
        }

        [Description("The font properties of text labels."),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public FontSettings Font {
            // Returns the object handed to the constructor, which may also be referenced
            // elsewhere.
            get{ return m_pFontSettings; }
        }

        [ Description("The font rotation setting of text labels."),
            Browsable(true),
            NotifyParentProperty(true)]
        public LabelsRotationMode RotationMode {
            get{ return m_nRotationMode; }
            set{ m_nRotationMode = value; }
        }

        [ Description("The font rotation angle. This property takes an affect if the RotationMode property is set to Manual value."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int RotationAngle {
            // Per its description, this only takes effect when RotationMode is Manual. The angle
            // is stored as given, with no range folding.
            get{ return m_nRotationAngle; }
            set{ m_nRotationAngle = value; }
        }

        [ Description("The prefix string, which will be inserted to the beginning of text labels."),
            Browsable(true),
            NotifyParentProperty(true)]
        public String Prefix {
            get{ return m_pPrefix; }
            set{ m_pPrefix = value; }
        }

        [ Description("The suffix string, which will be appended to the end of text labels."),
            Browsable(true),
            NotifyParentProperty(true)]
        public String Suffix {
            get{ return m_pSuffix; }
            set{ m_pSuffix = value; }
        }
    }
    


    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class HeadingProperties : BaseProperties
    {
        protected LabelsAnimationSettings m_pAnimationSettings;
        protected FontSettings m_pFontSettings;
        protected String m_pCaption;

        /// <summary>
        /// Unlike labels, a heading gets a larger, bold font: height 20 instead of the FontSettings
        /// default 12. It also starts with an empty caption.
        /// </summary>
        public HeadingProperties()
        {
            m_pAnimationSettings = new LabelsAnimationSettings();
            m_pFontSettings = new FontSettings();
            m_pFontSettings.Height = 20;
            m_pFontSettings.Bold = true;
            m_pCaption = "";
        }

        [Description("The animation settings of the heading."),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public LabelsAnimationSettings Animation {
            get{ return m_pAnimationSettings; }
        }

        [Description("The font properties of the heading."),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public FontSettings Font {
            get{ return m_pFontSettings; }
        }

        [Description("The heading string."),
            Browsable(true),
            NotifyParentProperty(true)]
        public String Text {
            get{ return m_pCaption; }
            set{ m_pCaption = value; }
        }
    }
    


    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class LineProperties : BaseProperties
    {
        /// <summary>
        /// LineProperties derives from BaseProperties, not ColorSettings, so it keeps its own color
        /// field. The defaults are black at width 1.
        /// </summary>
        protected System.Drawing.Color m_Color;
        protected int m_nWidth;

        public LineProperties()
        {
            m_Color = System.Drawing.Color.Black;
            m_nWidth = 1;
        }

        [ Description("The color of the line."),
            Browsable(true),
            NotifyParentProperty(true)]
        public System.Drawing.Color Color {
            get{ return m_Color; }
            set{ m_Color = value; }
        }

        [ Description("The line width."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Width {
            get{ return m_nWidth; }
            // Negative widths are stored positive.
            set{ m_nWidth = Math.Abs(value); }
        }

        /// <summary>
        /// Width 1 reads as 20; setting 25 stores 25 / 20 = 1.
        /// </summary>
        internal int WidthInTwips {
            get{ return m_nWidth * 20; }
            set{ m_nWidth = Math.Abs(value / 20); }
        }
    }
    


    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class TickProperties : BaseProperties
    {
        protected int m_nLength;
        protected int m_nWidth;
        protected TickType m_nType;

        /// <summary>
        /// Major and minor ticks both start from these values. AxisProperties then shortens its
        /// minor ticks to length 2.
        /// </summary>
        public TickProperties()
        {
            m_nLength = 4;
            m_nWidth = 1;
            m_nType = TickType.Outside;
        }

        [ Description("The length of the tick line."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Length {
            get{ return m_nLength; }
            set{ m_nLength = Math.Abs(value); }
        }

        [ Description("The width of the tick line."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int Width {
            get{ return m_nWidth; }
            set{ m_nWidth = Math.Abs(value); }
        }

        [ Description("The drawing type of the tick line."),
            Browsable(true),
            NotifyParentProperty(true)]
        public TickType Type {
            get{ return m_nType; }
            set{ m_nType = value; }
        }

        /// <summary>
        /// Length 4 reads as 80; setting -90 truncates to -4 and is stored as 4.
        /// </summary>
        internal int LengthInTwips {
            get{ return m_nLength * 20; }
            set{ m_nLength = Math.Abs(value / 20); }
        }

        /// <summary>
        /// Width 1 reads as 20, and any value from 20 to 39 is stored back as 1.
        /// </summary>
        internal int WidthInTwips {
            get{ return m_nWidth * 20; }
            set{ m_nWidth = Math.Abs(value / 20); }
        }
    }

    [ ClassInterface(ClassInterfaceType.AutoDual),
        System.EnterpriseServices.ConstructionEnabled(false)]
    public class AxisProperties : LineProperties
    {
        protected int m_nLabelsMargin;
        protected TickProperties m_pMajorTickProps;
        protected TickProperties m_pMinorTickProps;
        protected LabelProperties m_pLabelProps;
        protected AxisAnimationSettings m_pAnimationSettings;

        /// <summary>
        /// An axis is a line (black, width 1, inherited from LineProperties) plus two tick sets,
        /// labels and animation, all created here. None of them can be replaced, because their
        /// properties have no setters. The labels receive their own new FontSettings through the
        /// public LabelProperties constructor.
        /// </summary>
        public AxisProperties()
        {
            m_nLabelsMargin = 4;
            m_pMajorTickProps = new TickProperties();
            m_pMinorTickProps = new TickProperties();
            // Minor ticks get half the length of major ticks, which keep the default 4.
            m_pMinorTickProps.Length = 2;
            m_pLabelProps = new LabelProperties();
            m_pAnimationSettings = new AxisAnimationSettings();
        }


        [ Description("The animation settings of the chart axis."),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public AxisAnimationSettings Animation {
            get{ return m_pAnimationSettings; }
        }

        [ Description("The properties of the minor ticks"),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public TickProperties MinorTicks {
            // The minor and major tick objects are separate instances, so changing one set never
            // changes the other.
            get{ return m_pMinorTickProps; }
        }

        [ Description("The properties of the major ticks."),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public TickProperties MajorTicks{
            get{ return m_pMajorTickProps; }
        }

        [ Description("The properties of the axis labels."),
            Browsable(true),
            TypeConverter(typeof(NoTitleExpandableObjectConverter)),
            PersistenceMode(PersistenceMode.InnerProperty),
            NotifyParentProperty(true)]
        public LabelProperties Labels {
            get{ return m_pLabelProps; }
        }

        [ Description("The width of margin between axis and labels."),
            Browsable(true),
            NotifyParentProperty(true)]
        public int LabelsMargin {
            get{ return m_nLabelsMargin; }
            set{ m_nLabelsMargin = Math.Abs(value); }
        }

        /// <summary>
        /// Same factor of 20 as the margins: the default 4 reads as 80, and setting 95 stores 4.
        /// </summary>
        internal int LabelsMarginInTwips {
            get{ return m_nLabelsMargin * 20; }
            set{ m_nLabelsMargin = Math.Abs(value / 20); }
        }
    }
}
