using System;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CPieView
	{
		///<summary>
		///Draws the finished pie in the first frame.
		///</summary>
		protected unsafe void Animation0(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
			{
				int i, nRadius;
				double fStartAngle, fSweepAngle;

				for (i = 0; i < m_pData.GetLength(0); i++)
				{
					Point center = GetPie(i, &nRadius, &fStartAngle, &fSweepAngle);
					ViewItemProperties viewItem = m_pProps.ViewItems[i];
					if (!center.IsEmpty && viewItem.Enabled)
					{
						FDTDefineShape* pShape = ShapeCreatePieTag(center, (uint)nRadius, fStartAngle, fSweepAngle, 
							viewItem, viewItem.Area.Enabled ? viewItem.Area : null);
						// Slice i sits i depths below the top, beneath the label layers.
						// AnimateAll and AnimateCurrent re-place shapes at this same depth.
						Module.PlaceObject(m_pSWFBuilder, (FDT*)pShape, (int)m_nDepth - i - (int)m_pLabels.DepthLayers(), 0, 255);
					}
				}
				m_nCurrentItem = ItemsCount();
			}
		}

		///<summary>
		///All slices fade in together.
		///</summary>
		protected void Animation1(uint frameNumber)
		{
			AnimateAll(frameNumber, true);
		}

		///<summary>
		///The slices fade in one after another.
		///</summary>
		protected void Animation2(uint frameNumber)
		{
			AnimateCurrent(true);
		}

		///<summary>
		///All slices grow from the centre together.
		///</summary>
		protected void Animation3(uint frameNumber)
		{
			AnimateAll(frameNumber, false);
		}

		///<summary>
		///The slices grow from the centre one after another.
		///</summary>
		protected void Animation4(uint frameNumber)
		{
			AnimateCurrent(false);
		}

		protected unsafe void AnimateAll(uint frameNumber, bool isAppearing)
		{
			int i, nCount = m_pData.GetLength(0);

			if (frameNumber == m_nFirstFrame)
			{
				for (i = 0; i < nCount; i++)
					WriteTag(isAppearing, i);
			}
			// Morph ratios run from 0 to 65535, so the progress fraction is scaled onto that
			// range. Every slice is re-placed each frame at the same ratio, so all slices move
			// together.
			int nRatio = (int)(CurrentRatio() * 65535);
			for (i = 0; i < nCount; i++)
				Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - i - (int)m_pLabels.DepthLayers(), nRatio);
		}

		protected unsafe void AnimateCurrent(bool isAppearing)
		{
			int i, nSeries = 0;
			uint nItem = m_nCurrentItem;

			// The current item is the m_nCurrentItem-th slice that is not empty.
			for (i = 0; i < m_pData.GetLength(0); i++)
			{
				// Zero slices are skipped. Because of the short-circuit, nItem counts down only on
				// non-empty slices, so item 2 is the third non-empty slice. If no slice matches,
				// slice 0 is used.
				if (Math.Abs(m_pData[i, 0]) > 0.0000001 && nItem-- == 0)
				{
					nSeries = i;
					break;
				}
			}
			// The morph shape is written only on the first frame of each item. Later frames only
			// move its ratio.
			if (m_nCurrentItemFrame == 0)
				WriteTag(isAppearing, nSeries);
			Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - nSeries - (int)m_pLabels.DepthLayers(), (int)(CurrentRatio() * 65535));
		}

		///<summary>
		///Writes the slice of the given series as a morph shape: fading in at its size, or growing from the centre.
		///</summary>
		protected unsafe void WriteTag(bool isAppearing, int series)
		{
			int nRadius;
			double fStartAngle, fSweepAngle;

			Point center = GetPie(series, &nRadius, &fStartAngle, &fSweepAngle);
			ViewItemProperties viewItem = m_pProps.ViewItems[series];
			if (!center.IsEmpty && viewItem.Enabled)
			{
				// A growing slice starts from radius 1, while an appearing slice starts at its
				// full radius.
				FDTDefineMorphShape* pMorph = MorphShapeCreatePieTag(isAppearing, center, isAppearing ? (uint)nRadius : 1, 
					center, (uint)nRadius, fStartAngle, fSweepAngle, viewItem, viewItem.Area.Enabled ? viewItem.Area : null);
				Module.PlaceObject(m_pSWFBuilder, (FDT*)pMorph, (int)m_nDepth - series - (int)m_pLabels.DepthLayers(), 0, 255);
			}
		}
	}
}
