/*
 * Writes the line chart's animation into the SWF builder, frame by frame. From the view's first
 * frame on, WriteSWFFrame picks the animation. It uses Animation0 when items have no frames of
 * their own, and otherwise one chosen by the animation type; both line-draw types share
 * Animation5. WriteTag and Animation5 place morph shapes at depths counted down from m_nDepth
 * below the label layers, then move their morph ratio on each frame.
 */
using System;
using System.Collections;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CLineView
	{
		public override void WriteSWFFrame(uint frameNumber)
		{
			if (!IsWroteToSWF())
			{
				base.WriteSWFFrame(frameNumber);
				if ((frameNumber >= m_nFirstFrame) && (!IsWroteToSWFEx()))
				{
					// With no frames per item, the animation type is ignored.
					if (m_nItemFramesCount == 0)
						Animation0(frameNumber);
					else
					{
						switch (m_pProps.Animation.Type)
						{
							case ViewAnimation.AppearTogether: 
								Animation1(frameNumber);
								break;

							case ViewAnimation.AppearSequential: 
								Animation2(frameNumber);
								break;

							case ViewAnimation.GrowTogether: 
								Animation3(frameNumber);
								break;

							case ViewAnimation.GrowSequential: 
								Animation4(frameNumber);
								break;

							case ViewAnimation.LineDrawTogether: 
							case ViewAnimation.LineDrawSequential: 
								Animation5(frameNumber);
								break;

							default: 
								Animation0(frameNumber);
								break;
						}
					}
					base.WriteSWFFrame(frameNumber);
				}
			}
		}

		/// <summary>
		/// Writes the line of the given series as a morph shape from fromPoints to its values.
		/// </summary>
		protected unsafe void WriteTag(bool isAppearing, int line, ArrayList fromPoints)
		{
			ViewItemProperties item = m_pProps.ViewItems[line];
			// A disabled series or an empty start outline writes nothing, and each series gets its
			// own depth below the label layers.
			if (item.Enabled && fromPoints.Count > 0)
			{
				Point[] from = (Point[])fromPoints.ToArray(typeof(Point));
				Point[] to = (Point[])GetLinePoints(line).ToArray(typeof(Point));
				Module.PlaceObject(m_pSWFBuilder, (FDT*)LineShapeTag(isAppearing, from, to, item), 
					(int)m_nDepth - line - (int)m_pLabels.DepthLayers(), 0, 255);
			}
		}

		/// <summary>
		/// Creates the morph shape of one series: a polyline.
		/// </summary>
		protected virtual unsafe FDTDefineMorphShape* LineShapeTag(bool isAppearing, Point[] from, Point[] to, ViewItemProperties item)
		{
			return Module.MorphShapeCreatePolygonTag(m_pSWFBuilder, isAppearing, from, to, item, null, false);
		}

		/// <summary>
		/// Draws the lines segment by segment: all lines at once (LineDrawTogether) 
		/// or one line after another (LineDrawSequential). Each segment has its own depth.
		/// </summary>
		protected virtual unsafe void Animation5(uint frameNumber)
		{
			// Dimension 0 of m_pData runs along the points and dimension 1 over the series, so a
			// line of n points has n - 1 segments.
			int nSegments = m_pData.GetLength(0) - 1;
			int i = 0, nCount = m_pData.GetLength(1), nSegment = (int)m_nCurrentItem;
			if (m_pProps.Animation.Type == ViewAnimation.LineDrawSequential)
			{
				i = (int)m_nCurrentItem / nSegments;
				nCount = i + 1;
				nSegment = (int)m_nCurrentItem % nSegments;
			}
			bool isNewItem = m_nCurrentItemFrame == 0;
			// The 0..1 ratio mapped to the morph range 0..65535; 0.5 gives 32767.
			int nRatio = (int)(CurrentRatio() * 65535);
			for (; i < nCount; ++i)
			{
				// Each line reserves nSegments depths, one per segment.
				int nDepth = (int)m_nDepth - (int)m_pLabels.DepthLayers() - i * nSegments - nSegment;
				ViewItemProperties item = m_pProps.ViewItems[i];
				// The segment shape is written only on the item's first frame; later frames only
				// move its ratio.
				if (isNewItem && item.Enabled)
				{
					ArrayList points = GetLinePoints(i);
					Point pt = (Point)points[nSegment];
					Module.PlaceObject(m_pSWFBuilder, (FDT*)MorphShapeCreateLineTag(false, pt, pt, pt, (Point)points[nSegment + 1], item), 
						nDepth, 0, 255);
				}
				Module.PlaceObject(m_pSWFBuilder, nDepth, nRatio);
			}
		}
	}
}
