/*
 * Lays out a horizontal chart axis: tick positions along X from its begin point, label anchors
 * below the ticks, and the bounding box of line plus labels. The frame writer sends the labels
 * each frame until they are done. Depending on the animation type, it draws the axis line whole on
 * the first frame, or as a starting shape that later frames re-place with a changing ratio.
 */
using System;
using System.Drawing;

namespace Dalrivex.Charting.Components
{
	internal class CHorizontalAxis : CAxis
	{
		public CHorizontalAxis(CComponent parent, AxisProperties props) : base(parent, props)
		{
		}
		public override Point EndPoint
		{
			get
			{ 
				Point pnt = m_pntBegin;
				pnt.X += (int)m_nLength;
				return pnt;
			}
		}
		public override Point MajorTick( uint index )
		{
			Point pnt = new Point();
			if( index >= MajorTicksCount )
			{
				return Point.Empty;
			}
			pnt = m_pntBegin;
			// Major ticks start m_nEdgeTicksMargin past the begin point: begin X 100, margin 50
			// and unit 200 put index 2 at 100 + 50 + 400 = 550. Out-of-range indices give
			// Point.Empty.
			pnt.X +=  (int)(m_nEdgeTicksMargin + MajorUnitLength * index);
			return pnt;
		}
		public override Point Tick( uint index )
		{
			Point pnt = new Point();
			if( index >= TicksCount )
			{
				return Point.Empty;
			}
			pnt = m_pntBegin;
			// Works like MajorTick but uses the minor unit spacing and the TicksCount bound.
			pnt.X += (int)(m_nEdgeTicksMargin + MinorUnitLength * index);
			return pnt;
		}
		public override Rectangle ComponentRectangle()
		{ 
			if( !m_pProps.Enabled )
			{
				return Rectangle.Empty;
			}
			Initialize();
			Rectangle lblRect = m_pLabels.ComponentRectangle();
			if( lblRect.IsEmpty )
			{
				// Without labels, the empty rectangle is moved to the begin point so the union
				// below reduces to the axis line.
				lblRect.Location = m_pntBegin;
			}
			Rectangle rect = lblRect;
			Point lastPnt = EndPoint;
			int endX;
			if( lastPnt.X > rect.Right )
			{
				endX = EndPoint.X;
			}
			else
			{
				endX = rect.Right;
			}
			int beginX;
			if( m_pntBegin.X < rect.Left )
			{
				beginX = m_pntBegin.X;
			}
			else
			{
				beginX = rect.Left;
			}
			int rectBeginX;
			if( m_pntBegin.X < rect.Left )
			{
				rectBeginX = m_pntBegin.X;
			}
			else
			{
				rectBeginX = rect.Left;
			}
			// The result is the union along X of line and labels, running from begin Y to the
			// labels' bottom. Begin (100, 500), length 1000, and labels spanning X 80 to 1120 with
			// bottom 700 give (80, 500, 1040, 200).
			return new Rectangle( rectBeginX, m_pntBegin.Y, endX - beginX, rect.Bottom - m_pntBegin.Y );
		}
		public override bool IsWroteToSWF()
		{
			if( m_pProps.Enabled == false || ( EndPoint.X - BeginPoint.X == 0 && EndPoint.Y - BeginPoint.Y == 0 ) )
			{
				return true;
			}
			return ( IsWroteToSWFEx() && m_pLabels.IsWroteToSWF() == true ) ? true : false;
		}
		public override void Initialize()
		{
			m_pLabels.Points.Clear();
			Point pnt;
			pnt = Tick( 0 );
			// Label anchors sit LabelsMarginInTwips below the first tick; labels are top-aligned
			// and centred on their anchor.
			pnt.Y += m_pProps.LabelsMarginInTwips;
			if( AxisLabelType.LabelsBetweenTicks == m_nAxisLabelType )
			{
				// Subtracting a negative half unit moves every anchor right by half a major unit,
				// which places labels midway between ticks.
				pnt.X -= (int)(MajorUnitLength * -0.5);
			}
			// One anchor is added per major tick, each MajorUnitLength apart after truncation to
			// int.
			for( int k = 0; k < MajorTicksCount; k++ )
			{ 
				m_pLabels.Points.Add( pnt );
				pnt.X += (int)MajorUnitLength;
			}		
			m_pLabels.xAlign = LabelAlignX.LabelXCenter;
			m_pLabels.yAlign = LabelAlignY.LabelYTop;
			base.Initialize();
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
				if( frameNumber >= m_nFirstFrame && !IsWroteToSWFEx() )
				{
					if( frameNumber == m_nFirstFrame )
					{
						// With fewer than two item frames there is nothing to step through. The
						// full line is placed at ratio 65535 and m_nCurrentItem is set to
						// ItemsCount() to mark the line done.
						if( m_nItemFramesCount < 2 )
						{
							WriteTag( false,false,BeginPoint,EndPoint ); 
							Module.PlaceObject( m_pSWFBuilder, (int)m_nDepth, 65535 );
							m_nCurrentItem = ItemsCount();
						}
						else
						{
							// The animation type picks the first-frame shape: the full line with
							// the second WriteTag flag set, a 2-unit segment at the middle, or a
							// 1-unit segment at the begin or end. Other types draw the full line
							// at once and finish.
							switch( m_pProps.Animation.Type )
							{ 
								case AxisAnimation.Appear:
									WriteTag( false, true, BeginPoint, EndPoint );
									break;
								case AxisAnimation.MiddleDraw:
									WriteTag( false, false, new Point( BeginPoint.X + ((int)Length >> 1) - 1,BeginPoint.Y ), new Point( BeginPoint.X + ((int)Length >> 1) + 1,BeginPoint.Y ) );
									break;		
								case AxisAnimation.SlideForward:
									WriteTag( false, false, new Point( BeginPoint.X,BeginPoint.Y ), new Point( BeginPoint.X + 1,BeginPoint.Y ) );
									break;
								case AxisAnimation.SlideBackward:
									WriteTag( false, false, new Point( EndPoint.X,EndPoint.Y ), new Point( EndPoint.X - 1,EndPoint.Y ) );
									break;
								default:
									WriteTag( false, false, BeginPoint,EndPoint ); 
									Module.PlaceObject( m_pSWFBuilder, (int)m_nDepth, 65535 );
									m_nCurrentItem = ItemsCount();
									break;
							}
						}
					}
					else
					{
						// Later frames re-place the same depth with CurrentRatio() scaled to
						// 0..65535; for example, 0.5 gives 32767.
						Module.PlaceObject( m_pSWFBuilder, (int)m_nDepth, (int)(CurrentRatio() * 65535 ) );
					}
					base.WriteSWFFrame( frameNumber );
				}
			}
		}
	}
}
