/*
 * Draws a chart's background grid as a row of parallel lines, with optional alternating filled
 * bands between them. CVerticalGrid draws vertical lines and CHorizontalGrid draws horizontal
 * ones. Callers set the first-line point, line length, major step, and major and minor counts. The
 * shared base then writes everything once, on the component's first frame, through the subclass's
 * WriteTags. Bands sit one depth below the lines, so the grid reserves two depth layers.
 */
using System;
using System.Drawing;
using Dalrivex.Charting.Components;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal abstract class CGrid : CComponent
	{
		protected GridProperties m_pProps;
		/// <summary>
		/// For the vertical grid this is the top end of the first line; for the horizontal grid it
		/// is the left end. Later lines follow toward larger X or larger Y.
		/// </summary>
		protected Point m_pntFirstLine; 
		/// <summary>
		/// Length of every grid line, in the same units as the coordinates; zero suppresses the
		/// grid.
		/// </summary>
		protected uint m_nLength;
		/// <summary>
		/// Distance between major lines, kept non-negative by MajorLinesStep.
		/// </summary>
		protected double m_fMajorStep;
		/// <summary>
		/// Number of major lines; the spans between them number MajorLinesCount - 1.
		/// </summary>
		protected uint  m_nMajorCount;
		/// <summary>
		/// Extra lines inside each major span, used only when Type is MajorMinor; zero means none.
		/// </summary>
		protected uint m_nMinorCount;
		protected CGrid(CComponent parent, GridProperties props) : base(parent)
		{
			m_pProps = props;
		}
		protected abstract void WriteTags();		
		public GridProperties Properties
		{
			get
			{
				return m_pProps;
			}
		}
		public Point FirstLinePoint
		{
			get
			{
				return m_pntFirstLine;
			}
			set
			{
				m_pntFirstLine = value;
			}
		}
		public uint Length
		{
			get
			{
				return m_nLength;
			}
			set
			{
				m_nLength = value;
			}
		}
		public double MajorLinesStep
		{
			get
			{
				return m_fMajorStep;
			}
			set
			{
				// The value is stored as an absolute value so lines always advance toward larger
				// coordinates; a step below 1 makes IsWroteToSWF skip the grid.
				m_fMajorStep = Math.Abs( value );
			}
		}
		public uint MajorLinesCount
		{
			get
			{
				return  m_nMajorCount;
			}
			set
			{
				m_nMajorCount = value;
			}
		}
		public uint MinorLinesCount
		{
			get
			{
				return m_nMinorCount;
			}
			set
			{
				m_nMinorCount = value;
			}
		}
		public override void Initialize()
		{
			// Both animation values are zero; ComponentRectangle in each subclass calls this too,
			// so it may run more than once.
			InitAnimation( 0.0, 0.0 );
		}
		public override bool IsWroteToSWF()
		{
			// Returning true makes the grid count as already written, so WriteSWFFrame emits
			// nothing for a disabled grid, a step below one unit, or zero-length lines.
			if( m_pProps.Enabled == false || Math.Abs( m_fMajorStep ) < 1.0 || m_nLength == 0 )
			{
				return true;
			}
			return base.IsWroteToSWF(); 
		}
		public override uint DepthLayers()
		{
			// One layer holds the filled bands at m_nDepth - 1 and the other holds the lines at
			// m_nDepth.
			return 2;
		}
		public override void WriteSWFFrame( uint frameNumber )
		{ 
			if( !IsWroteToSWF() )
			{
				// Frame 0 initializes and the tags are written once, on m_nFirstFrame;
				// base.WriteSWFFrame then runs on every frame until the grid reports itself
				// written.
				if( frameNumber == 0 )
				{
					Initialize();
				}
				if( frameNumber == m_nFirstFrame )
				{
					WriteTags();
				}
				base.WriteSWFFrame( frameNumber );
			}
		}
	}

	internal class CVerticalGrid : CGrid
	{ 
		public CVerticalGrid(CComponent parent, GridProperties props) : base(parent, props)
		{
		}
		public override System.Drawing.Size ComponentSize()
		{	
			return ComponentRectangle().Size;
		}
		public override Rectangle ComponentRectangle()
		{
			if( !m_pProps.Enabled )
			{
				return Rectangle.Empty;
			}
			if( m_nMajorCount == 0 || m_nLength == 0 )
			{
				return Rectangle.Empty;
			}
			Initialize();
			Rectangle rect;
			rect = new Rectangle( m_pntFirstLine.X, m_pntFirstLine.Y, (int)( ( m_nMajorCount - 1 ) * m_fMajorStep ), (int)m_nLength ); 
			return rect;
		}
		protected override unsafe void WriteTags()
		{
			double startX;
			int vlinesCount;
			int lineTop;
			double lineOffset;
			int stripe;
			uint counter;
			FDTDefineShape* oddStripe;
			FDTDefineShape* evenStripe;
			FDTDefineShape* gridLine;
			FDTDefineShape* lastLine;
			int incrementX;
			Point pnt1, pnt2;
			Rectangle r;
			r = new Rectangle();
			// MajorMinor splits each major span into MinorLinesCount + 1 parts. For example, step
			// 100 with 5 major and 3 minor lines gives lineOffset 25 and (5 - 1) * 4 = 16 loop
			// lines; otherwise lineOffset is the major step and the loop draws 4.
			if( GridLineType.MajorMinor == m_pProps.Type )
			{
				uint divisions;
				if( m_nMinorCount > 0 )
				{
					divisions = m_nMinorCount + 1;
				}
				else
				{ 
					divisions = 1;
				}
				lineOffset = m_fMajorStep / divisions;
				uint count;
				if( m_nMinorCount > 0 )
				{
					count = m_nMinorCount + 1;
				}
				else
				{
					count = 1;
				}
				vlinesCount = ( (int)m_nMajorCount - 1 ) * (int)count;
			}
			else
			{
				lineOffset = m_fMajorStep;
				vlinesCount = (int)m_nMajorCount - 1;
			}
			startX = m_pntFirstLine.X;
			lineTop = m_pntFirstLine.Y;
			// Each pass draws the band right of the current line, then the line itself. With one
			// or no major line the loop is skipped and only the closing line is drawn, at the
			// first position.
			if( vlinesCount > 0 )
			{
				incrementX = (int)lineOffset;
				// stripe counts down from vlinesCount to 1, so which band style comes first
				// depends on the parity of the total. Even values use OddStripes and odd values
				// use EvenStripes; a disabled style leaves its bands unfilled.
				stripe = vlinesCount + 1;
				counter = (uint)vlinesCount;
				do
				{
					stripe--;
					// startX accumulates as a double and is truncated only when used, so rounding
					// does not build up along the row; the band width is the truncated offset.
					r = new Rectangle( (int)startX, lineTop, incrementX, (int)m_nLength );
					if( 0 == stripe % 2 && m_pProps.OddStripes.Enabled )
					{
						oddStripe = ShapeCreateRectangleTag( r, null, m_pProps.OddStripes );
						if( oddStripe != null )
						{ 
							Module.PlaceObject( m_pSWFBuilder, (FDT*)oddStripe, (int)m_nDepth - 1, 0, 255 );
						}
					}
					else if( 1 == stripe % 2 && m_pProps.EvenStripes.Enabled )
					{
						evenStripe = ShapeCreateRectangleTag( r, null, m_pProps.EvenStripes );
						if( evenStripe != null )
						{ 
							Module.PlaceObject( m_pSWFBuilder, (FDT*)evenStripe, (int)m_nDepth - 1, 0, 255 );
						}
					}
					pnt2 = new Point( (int)startX, (int)( m_nLength + lineTop ) );
					pnt1 = new Point( (int)startX, lineTop );
					gridLine = ShapeCreateLineTag( pnt1, pnt2, m_pProps );
					Module.PlaceObject( m_pSWFBuilder, (FDT*)gridLine, (int)m_nDepth, 0, 255 );
					startX += lineOffset;
					counter--;
				}while( counter > 0 );
			}
			// The closing line sits one span past the last loop line, on the right edge of
			// ComponentRectangle, with no band after it.
			pnt2 = new Point( (int)startX, ( (int)m_nLength + lineTop ) );
			pnt1 = new Point( (int)startX, lineTop );
			lastLine = ShapeCreateLineTag( pnt1, pnt2, m_pProps );
			Module.PlaceObject( m_pSWFBuilder, (FDT*)lastLine, (int)m_nDepth, 0, 255 );
		}
	}

	internal class CHorizontalGrid : CGrid
	{
		public CHorizontalGrid(CComponent parent, GridProperties props) : base(parent, props)
		{
		}
		public override System.Drawing.Size ComponentSize()
		{			
			return ComponentRectangle().Size;
		}
		public override Rectangle ComponentRectangle()
		{
			if( !m_pProps.Enabled )
			{
				return Rectangle.Empty;
			}
			if( m_nMajorCount == 0 || m_nLength == 0 )
			{
				return Rectangle.Empty;
			}
			Initialize();
			Rectangle rect;
			// This is the vertical case transposed: width is the line length and height is
			// (MajorLinesCount - 1) * step.
			rect = new Rectangle( m_pntFirstLine.X, m_pntFirstLine.Y, (int)m_nLength, (int)( ( m_nMajorCount - 1 ) * m_fMajorStep ) );				
			return rect;
		}
		protected override unsafe void WriteTags()
		{
			double startY;
			int hlinesCount;
			int lineLeft;
			double lineOffset;
			int stripe;
			uint counter;
			FDTDefineShape* oddStripe;
			FDTDefineShape* evenStripe;
			FDTDefineShape* gridLine;
			FDTDefineShape* lastLine;
			int incrementY;
			Point pnt1, pnt2;
			Rectangle r;
			r = new Rectangle();
			if( GridLineType.MajorMinor == m_pProps.Type )
			{
				uint divisions;
				if( m_nMinorCount > 0 )
				{
					divisions = m_nMinorCount + 1;
				}
				else
				{ 
					divisions = 1;
				}
				lineOffset = m_fMajorStep / divisions;
				uint count;
				if( m_nMinorCount > 0 )
				{
					count = m_nMinorCount + 1;
				}
				else
				{
					count = 1;
				}
				// Line counting matches the vertical grid: 3 major and 1 minor line give (3 - 1) *
				// 2 = 4 loop lines at half the step.
				hlinesCount = ( (int)m_nMajorCount - 1 ) * (int)count;
			}
			else
			{
				lineOffset = m_fMajorStep;
				hlinesCount = (int)m_nMajorCount - 1;
			}
			lineLeft = m_pntFirstLine.X;
			startY = m_pntFirstLine.Y;
			if( hlinesCount > 0 )
			{
				incrementY = (int)lineOffset;
				stripe = hlinesCount + 1;
				counter = (uint)hlinesCount;
				do
				{
					stripe--;
					// The band lies beyond the current line toward larger Y, with the truncated
					// offset as its height.
					r = new Rectangle( lineLeft, (int)startY, (int)m_nLength, incrementY );
					if( 0 == stripe % 2 && m_pProps.OddStripes.Enabled )
					{
						oddStripe = ShapeCreateRectangleTag( r, null, m_pProps.OddStripes );
						Module.PlaceObject( m_pSWFBuilder, (FDT*)oddStripe, (int)m_nDepth - 1, 0, 255 );
					}
					else if( 1 == stripe % 2 && m_pProps.EvenStripes.Enabled )
					{
						evenStripe = ShapeCreateRectangleTag( r, null, m_pProps.EvenStripes );
						Module.PlaceObject( m_pSWFBuilder, (FDT*)evenStripe, (int)m_nDepth - 1, 0, 255 );
					}
					pnt2 = new Point( (int)( m_nLength + lineLeft ), (int)startY );
					pnt1 = new Point( lineLeft, (int)startY );
					gridLine = ShapeCreateLineTag( pnt1, pnt2, m_pProps );
					Module.PlaceObject( m_pSWFBuilder, (FDT*)gridLine, (int)m_nDepth, 0, 255 );
					startY += lineOffset;
					counter--;
				}while( counter > 0 );
			}
			// The closing line marks the far edge of ComponentRectangle along Y.
			pnt2 = new Point( (int)( m_nLength + lineLeft ), (int)startY );
			pnt1 = new Point( lineLeft, (int)startY );
			lastLine = ShapeCreateLineTag( pnt1, pnt2, m_pProps );
			Module.PlaceObject( m_pSWFBuilder, (FDT*)lastLine, (int)m_nDepth, 0, 255 );
		}
	}
}
