/*
 * Draws a vertical chart axis that runs downward from BeginPoint by Length, with ticks spaced
 * along Y and labels placed to its left. Initialize lays out one label anchor per major tick
 * before the shared axis setup. WriteSWFFrame drives the labels on every frame, writes the axis
 * morph shape at its first frame, and advances the morph ratio on later frames. The axis counts as
 * written only when both its own animation and its labels are finished.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal class CVerticalAxis : CAxis
	{
		public CVerticalAxis(CComponent parent, AxisProperties props) : base(parent, props)
		{
		}
		#region Public properties
		public virtual System.Collections.ArrayList Strings
		{
			// Write-only; the labels keep only the string items.
			set
			{
				m_pLabels.Strings = value;
			}
		}

		public override Point EndPoint 
		{
			get {return new Point (m_pntBegin.X, m_pntBegin.Y + (int)m_nLength);}
		}
		#endregion

		#region Overriden methods
		public override Point MajorTick(uint index)
		{
			if (index >= MajorTicksCount)
				return Point.Empty;
			Point P = m_pntBegin;
			// Offset from BeginPoint is the margin plus index major units: margin 100 and unit 200
			// put index 2 at +500.
			P.Y+= ((int)(MajorUnitLength * index + m_nEdgeTicksMargin));
			return P;
		}
		public override Point Tick(uint index)
		{
			if (index >= TicksCount)
				return Point.Empty;

			Point P = m_pntBegin;
			// Same pattern in minor units: margin 100 and a minor unit of 50 put index 3 at +250.
			P.Y+= (int)(MinorUnitLength * index +  m_nEdgeTicksMargin);
			return P;
		}
		public override Rectangle ComponentRectangle()
		{
			if (!m_pProps.Enabled)
				return Rectangle.Empty;

			Initialize();
			Rectangle LabelsRectangle = m_pLabels.ComponentRectangle();
			// With no labels the rectangle starts at the axis, which gives it zero width.
			if (LabelsRectangle.IsEmpty)
				LabelsRectangle.Location = m_pntBegin;
			Rectangle Rect = Rectangle.Empty;
			int top, bottom, x, y;
			bottom = (LabelsRectangle.Bottom > EndPoint.Y ? LabelsRectangle.Bottom : EndPoint.Y);
			top = LabelsRectangle.Top < m_pntBegin.Y ? LabelsRectangle.Top : m_pntBegin.Y;
			y = LabelsRectangle.Top < m_pntBegin.Y ? LabelsRectangle.Top : m_pntBegin.Y;
			x = LabelsRectangle.Left;

			// The box spans from the labels' left edge to the axis X, and from the higher top to
			// the lower bottom of the labels and the axis.
			Rect = new Rectangle(x, y,m_pntBegin.X - LabelsRectangle.Left, bottom-top);
			return Rect;
		}

		[return :MarshalAs(UnmanagedType.U1)]
		public override bool IsWroteToSWF()
		{
			// A disabled or zero-length axis is treated as done, so nothing is written for it.
			if ((!m_pProps.Enabled) ||
				(EndPoint.X - BeginPoint.X == 0 && EndPoint.Y - BeginPoint.Y == 0))
				return true;
			if (IsWroteToSWFEx() && m_pLabels.IsWroteToSWF())
				return true;
			return false;
		}
		public override void Initialize()
		{
			m_pLabels.Points.Clear();
			// Label anchors start at the last tick and move upward, so the first string sits
			// lowest. In between-ticks mode they are shifted half a major unit up: with a unit of
			// 200, the anchors are at -100, -300, and so on from the bottom tick.
			Point labelPoint = Tick(TicksCount-1);
			labelPoint.X-= m_pProps.LabelsMarginInTwips;
			if (m_nAxisLabelType == AxisLabelType.LabelsBetweenTicks)
				labelPoint.Y-=(int)(MajorUnitLength*0.5);
			// This adds MajorTicksCount anchors; in between-ticks mode that is one more than the
			// strings, and CLabels uses only the smaller count.
			for(int i = 0; i < MajorTicksCount; i++)
			{
				m_pLabels.Points.Add(labelPoint);
				labelPoint.Y-= (int)MajorUnitLength;
			}
			m_pLabels.xAlign = LabelAlignX.LabelXRight;
			m_pLabels.yAlign = LabelAlignY.LabelYCenter;
			base.Initialize();
		}
		public override unsafe void WriteSWFFrame(uint frameNumber)
		{
			if (IsWroteToSWF())
				return;
			if (frameNumber == 0 ) 
				Initialize();
			if (!m_pLabels.IsWroteToSWF())
				m_pLabels.WriteSWFFrame(frameNumber);
			if (frameNumber >= m_nFirstFrame && !IsWroteToSWFEx())
			{
				if (frameNumber == m_nFirstFrame)
				{
					// With fewer than 2 item frames there is no morph to run, so the full axis is
					// placed at ratio 65535 and the current item jumps to the item count.
					if (m_nItemFramesCount <2)
					{
						WriteTag(true,false,BeginPoint,EndPoint);
						Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth, 65535);
						m_nCurrentItem = ItemsCount();
					}
					else
					{
						switch (m_pProps.Animation.Type)
						{
							case AxisAnimation.Appear:
								WriteTag(true,true,BeginPoint,EndPoint);
								break;
							// MiddleDraw starts from a 2-unit segment at the midpoint, while the
							// slides start from a 1-unit segment at the end or the beginning. Each
							// of these is passed to WriteTag together with the full axis span.
							case AxisAnimation.MiddleDraw:
								Point endPoint = new Point
									(BeginPoint.X, BeginPoint.Y+(int)Length/2 + 1);
								Point startPoint = new Point
									(BeginPoint.X, BeginPoint.Y+(int)Length/2 - 1);
								WriteTag(true,false,startPoint, endPoint);
								break;
							case AxisAnimation.SlideBackward:
								Point backwardTo = new Point(EndPoint.X, EndPoint.Y-1);
								Point backwardFrom = new Point(EndPoint.X, EndPoint.Y);
								WriteTag(true,false,backwardFrom, backwardTo);
								break;
							case AxisAnimation.SlideForward:
								Point forwardTo = new Point(BeginPoint.X, BeginPoint.Y + 1);
								Point forwardFrom = new Point(BeginPoint.X, BeginPoint.Y);
								WriteTag(true,false, forwardFrom,forwardTo );
								break;
						default:
							WriteTag(true,false,BeginPoint,EndPoint);
							Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth, 65535);
							m_nCurrentItem = ItemsCount();
							break;
						}
					}
				}
				else
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth, (int)(CurrentRatio()*65535d));
				base.WriteSWFFrame(frameNumber);
			}
		}


		#endregion
	}
}
