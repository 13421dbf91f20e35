/*
 * Builds a chart legend: a bordered background box holding one marker and one text label per item.
 * Initialize positions the label anchors from the box's top-left corner and the font height, and
 * WriteTags places markers on the same rows. Both walk the first min(Strings.Count, Items.Count)
 * pairs with a row pitch of twice the font height. The background and markers are written once on
 * the first frame; labels go through their own component until done. CLineViewLegend keeps this
 * layout but fills and outlines each marker in the item's colour.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{	
	internal class CViewLegend : CComponent
	{		
		protected Point m_Point;
		protected CLabels m_pLabels;
		/// <summary>
		/// Item styles, paired by index with the label strings.
		/// </summary>
		protected System.Collections.ArrayList m_pItems; 
		protected LegendProperties m_pProps;
		public unsafe CViewLegend(SWFBuilder* swfBuilder) : base(swfBuilder)
		{
			m_pProps = new LegendProperties();
			m_pItems = new System.Collections.ArrayList();
			m_pLabels = new CLabels(this, new LabelProperties(m_pProps.Font));
		}
		/// <summary>
		/// Takes over the old legend's properties, item list and labels instead of building new
		/// ones, so the item ArrayList is one instance used by both legends.
		/// </summary>
		public CViewLegend(CViewLegend pOldLegend) : base(pOldLegend)
		{
			m_pProps = pOldLegend.m_pProps;
			m_pItems = pOldLegend.m_pItems;
			m_pLabels = pOldLegend.m_pLabels;
			m_Point = pOldLegend.m_Point;
		}
		public LegendProperties Properties
		{
			get
			{
				return m_pProps;
			}
		}
		public Point LeftTopPoint
		{
			get
			{ 
				return m_Point;
			}
			set
			{ 
				m_Point = value;
			}
		}
		public System.Collections.ArrayList Strings
		{
			get
			{
				return m_pLabels.Strings;
			}
			set
			{
				m_pLabels.Strings = value;
			}
		}
		public System.Collections.ArrayList Items
		{
			get
			{
				return m_pItems;
			}
			set
			{
				// Copies entries rather than keeping the caller's list, and drops any entry that
				// is not a ViewItemProperties, so later indices can shift against Strings.
				int count = value.Count;
				m_pItems.Clear();				
				for( int k = 0; k < count; k++ )
				{
					ViewItemProperties itemProp;
					itemProp = value[ k ] as ViewItemProperties;
					if( itemProp != null )
					{
						m_pItems.Add( itemProp );
					}
				}
			}
		}
		public override void Initialize()
		{
			int minCount;
			int fontSize;
			InitAnimation( 0.0, 0.0 );
			fontSize = m_pLabels.Properties.Font.HeightInTwips;
			Point pnt;
			pnt = new Point();
			pnt = m_Point;
			int textIndent;
			// With font height f, text starts 3f right of the corner and 1.5f down, so f = 200
			// puts the first anchor at +600, +300 and each next row 400 lower. The WriteTags
			// marker for that row spans +200..+400 vertically, so the centred text lines up with
			// its middle.
			textIndent = fontSize * 3;
			pnt.X += textIndent;
			pnt.Y += textIndent / 2;
			m_pLabels.Points.Clear();  
			if( m_pLabels.Strings.Count < m_pItems.Count )
			{
				minCount = m_pLabels.Strings.Count;
			}
			else
			{
				minCount = m_pItems.Count;
			}
			if( minCount > 0 )
			{
				int increment;
				increment = fontSize * 2;
				for( uint k = (uint)minCount; k > 0; k-- )
				{ 
					m_pLabels.Points.Add( pnt );
					pnt.Y += increment;
				}
			}
			m_pLabels.xAlign = LabelAlignX.LabelXLeft;
			m_pLabels.yAlign = LabelAlignY.LabelYCenter;
			// Labels sit one depth below the markers; WriteSWFFrame places the background further
			// down still.
			m_pLabels.Depth = m_nDepth - 1;
			m_pLabels.FrameRate = m_nFrameRate;
		}
		public override uint DepthLayers()
		{
			// The two extra layers hold the markers and the background box.
			return m_pLabels.DepthLayers() + 2;
		}
		public override bool IsWroteToSWF()
		{
			int count;
			if( m_pProps.Enabled == false )
			{
				return true;
			}
			if( m_pItems.Count < m_pLabels.Strings.Count )
			{
				count = m_pItems.Count;
			}
			else
			{
				count = m_pLabels.Strings.Count;
			}
			// A legend with no label-item pair has nothing to draw and counts as written.
			if( count == 0 )
			{
				return true;
			}
			return ( IsWroteToSWFEx() && m_pLabels.IsWroteToSWF() == true ) ? true : false;
		}
		public override Size ComponentSize()
		{			
			return ComponentRectangle().Size;
		}
		public override Rectangle ComponentRectangle()
		{
			int fsize;
			Size labelsSize;
			Rectangle rec;
			Size size;
			size = new Size();
			rec = new Rectangle();
			if( !m_pProps.Enabled )
			{
				return Rectangle.Empty;
			}
			Initialize();
			labelsSize = m_pLabels.ComponentSize();
			size  = labelsSize;
			fsize = m_pProps.Font.HeightInTwips;
			rec.X = m_Point.X;
			rec.Y = m_Point.Y;
			rec.Width = fsize * 4 + size.Width;
			// Width is 4f plus the labels' width, and height is 2f per string plus f: f = 200,
			// three strings and labels 1000 wide give 1800 by 1400. Height counts every string,
			// not only the paired ones.
			rec.Height = ( m_pLabels.Strings.Count * 2 + 1 ) * fsize;
			return rec;
		}
		public override unsafe void WriteSWFFrame( uint frameNumber )
		{ 
			if( !IsWroteToSWF() )
			{ 
				if( frameNumber == 0 )
				{
					Initialize();
				}
				if( !m_pLabels.IsWroteToSWF() )
				{
					m_pLabels.WriteSWFFrame( frameNumber );
				}
				if( frameNumber == m_nFirstFrame )
				{
					int borderSize;
					AreaProperties bgProps;
					FDTDefineShape* pBackground;
					System.Drawing.Color col;
					FFillStyle* pFill;
					System.Drawing.Size size = ComponentSize();
					// ComponentSize runs Initialize through ComponentRectangle. An empty size
					// marks the legend done and returns before base.WriteSWFFrame.
					if( size.IsEmpty )
					{
						m_nCurrentItem = ItemsCount();
						return;
					}
					if( m_pProps.Background.Enabled )
					{
						bgProps = m_pProps.Background;
					}
					else
					{
						bgProps = null;
					}
				
					Rectangle rect;
					rect = new Rectangle();
					col = new System.Drawing.Color();
					rect = new Rectangle( m_Point,size );
					pFill = Module.CreateFillStyleObj( m_pSWFBuilder, rect, bgProps );
					col = m_pProps.Border.Color;
					System.Drawing.Color color;
					color = col;
					if( m_pProps.Border.Enabled )
					{
						borderSize = m_pProps.Border.WidthInTwips;
					}
					else
					{
						// When the border is disabled, -1 is passed in place of a width; a
						// disabled background passes null fill properties.
						borderSize = -1;
					}
					pBackground = Module.FSWFBuilder_createShapePack( m_pSWFBuilder, m_Point.X, m_Point.Y, m_Point.X + size.Width, m_Point.Y + size.Height, 
						borderSize, Module.CreateFColor( color ), pFill );
					// The box goes to m_nDepth - 1 minus the labels' layer count, which is further
					// down than the labels' own depth of m_nDepth - 1.
					Module.PlaceObject( m_pSWFBuilder, (FDT*)pBackground, -1 - (int)m_pLabels.DepthLayers() + (int)m_nDepth, 0, 255 );
					WriteTags();
				}
				base.WriteSWFFrame( frameNumber );
			}
		}
		protected virtual unsafe void WriteTags()
		{ 
			int fsize;
			fsize = m_pLabels.Properties.Font.HeightInTwips;
			int minCount;
			int xCoord;
			int yCoord;
			int incrementY;
			if( m_pLabels.Strings.Count < m_pItems.Count )
			{
				minCount = m_pLabels.Strings.Count;
			}
			else
			{
				minCount = m_pItems.Count;
			}
			xCoord = m_Point.X + fsize;
			yCoord= m_Point.Y + fsize;
			// A zero font height would give markers no size and no row pitch, so none are drawn.
			if( fsize != 0 )
			{
				incrementY = fsize * 2;
				for( int k = 0; k < minCount; k++ )
				{
					ViewItemProperties item;
					item = m_pItems[ k ] as ViewItemProperties;
					// Disabled items still advance a row so later markers stay beside their own
					// labels.
					if( item.Enabled == false )
					{ 
						yCoord += incrementY;
						continue;
					}
					AreaSettings props;
					if( item.Area.Enabled )
					{
						props = item.Area;
					}
					else
					{
						props = null;
					}
					FDTDefineShape* pMarker;
					Rectangle rect;
					rect = new Rectangle();
					rect = new Rectangle( xCoord, yCoord, fsize, fsize );
					// The item's area style fills the square only when that area is enabled;
					// otherwise null is passed.
					pMarker = ShapeCreateRectangleTag( rect, item, props );
					Module.PlaceObject( m_pSWFBuilder, (FDT*)pMarker, (int)m_nDepth, 0, 255 );
					yCoord += incrementY;
				}
			}
		}
	}

	internal class CLineViewLegend : CViewLegend
	{		
		public CLineViewLegend(CViewLegend pOldLegend) : base(pOldLegend)
		{
		}
		protected override unsafe void WriteTags()
		{ 
			int fsize;
			fsize = m_pLabels.Properties.Font.HeightInTwips;
			int minCount;
			int xCoord;
			int yCoord;
			int incrementY;
			if( m_pLabels.Strings.Count < m_pItems.Count )
			{
				minCount = m_pLabels.Strings.Count;
			}
			else
			{
				minCount = m_pItems.Count;
			}
			xCoord = m_Point.X + fsize;
			yCoord= m_Point.Y + fsize;
			if( fsize != 0 )
			{
				incrementY = fsize * 2;
				for( int k = 0; k < minCount; k++ )
				{
					ViewItemProperties item;
					item = m_pItems[ k ] as ViewItemProperties;
					if( item.Enabled == false )
					{ 
						yCoord += incrementY;
						continue;
					}
					FFillStyle* fillStyle;
					System.Drawing.Color colFill;
					System.Drawing.Color color;
					System.Drawing.Color col;
					FDTDefineShape* pMarker;
					colFill = new System.Drawing.Color();
					color = new System.Drawing.Color();
					col = new System.Drawing.Color();
					col = item.Color;
					color = col;
					// Fill and outline both use item.Color, and the outline width is
					// item.WidthInTwips.
					fillStyle = (FFillStyle*)Module.FSWFBuilder_createSolidFillStyle( m_pSWFBuilder, Module.CreateFColor( color ) );
					colFill = item.Color;
					color = colFill;
					pMarker = Module.FSWFBuilder_createShapePack( m_pSWFBuilder, xCoord, yCoord, xCoord + fsize, yCoord + fsize, item.WidthInTwips, 
						Module.CreateFColor( color ), fillStyle );
					Module.PlaceObject( m_pSWFBuilder, (FDT*)pMarker, (int)m_nDepth, 0, 255 );
					yCoord += incrementY;
				}
			}
		}
	}
}
