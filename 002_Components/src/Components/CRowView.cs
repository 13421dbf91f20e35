/*
 * Builds horizontal bar charts as SWF morph shapes, one for each series and category cell of
 * m_pData; the first index is the series and the second the category. WriteSWFFrame chooses a
 * static or animated step from the animation type. Each step asks the subclass's GetRectangle for
 * a bar and passes a start rectangle to WriteTag, which creates the shape at depth m_nDepth -
 * categoryCount * series - category - label depth layers. Later frames place the same depths again
 * with CurrentRatio() times 65535 to move the morph. CSimpleRowView gives each category its own
 * bar within a series band, and CSumRowView lays a series' categories end to end.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	/// <summary>
	/// Represents horizontal bar chart view.
	/// </summary>
	internal abstract class CRowView : CHorizontalNumberView
	{
		protected CRowView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Implementation

		/// <summary>
		/// Returns one cell's bar in drawing coordinates, or Rectangle.Empty for indexes outside
		/// the data; WriteTag skips an empty result.
		/// </summary>
		protected abstract Rectangle GetRectangle(int nSeries, int nCategory);

		#endregion

		#region Overrides

		public override void WriteSWFFrame(uint frameNumber)
		{
			if (!IsWroteToSWF())
			{
				base.WriteSWFFrame(frameNumber);
				if (frameNumber >= m_nFirstFrame)
				{
					if (!IsWroteToSWFEx())
					{
						// With no frames per item nothing animates, so the static step draws every
						// bar in its final shape. Animation types without a case below also fall
						// back to that step.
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
        
								default: 
									Animation0(frameNumber);
									break;
							}
						}
						base.WriteSWFFrame(frameNumber);
					}
				}
			}
		}

		/// <summary>
		/// Each step runs once per frame from WriteSWFFrame: 0 is static, 1 appears together, 2
		/// appears one item at a time, 3 grows together and 4 grows one item at a time.
		/// </summary>
		protected abstract void Animation0(uint frameNumber);

		protected abstract void Animation1(uint frameNumber);

		protected abstract void Animation2(uint frameNumber);

		protected abstract void Animation3(uint frameNumber);

		protected abstract void Animation4(uint frameNumber);

		#endregion

		#region Private Helpers

		/// <summary>
		/// Morphs from fromRect to the cell's final rectangle and skips disabled categories and
		/// Rectangle.Empty (all four fields zero), so a zero-width bar away from the origin is
		/// still written. Example depth: m_nDepth 100, 3 categories, 2 label layers, series 1 and
		/// category 2 give 100 - 3 - 2 - 2 = 93. The animation steps must pass that same depth to
		/// PlaceObject.
		/// </summary>
		protected unsafe void WriteTag([MarshalAs(UnmanagedType.U1)] bool isAppearing, int nSeries, int nCategory,
			Rectangle fromRect)
		{
			ViewItemProperties item = m_pProps.ViewItems[nCategory];
			AreaProperties ap;
			if (item.Enabled)
			{
				Rectangle rect = GetRectangle(nSeries, nCategory);
				if (!rect.IsEmpty)
				{
					if (item.Area.Enabled)
						ap = item.Area;
					else
						ap = null;
          
					FDTDefineMorphShape* pMorphShape = MorphShapeCreateRectangleTag(isAppearing, fromRect, rect, item, ap);
					Module.PlaceObject(m_pSWFBuilder, (FDT*)pMorphShape, (int)m_nDepth - m_pData.GetLength(1) * nSeries - nCategory - (int) m_pLabels.DepthLayers() , 0, 255);
				}
			}
		}

		#endregion
  
	}

	/// <summary>
	/// Represents clustered row view. 
	/// Every category row is devided relative to the values of series devided to categories.
	/// </summary>
	internal class CSimpleRowView : CRowView
	{
		public CSimpleRowView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		/// <summary>
		/// Sequential animations treat each bar as an item, so 2 series of 3 categories give 6
		/// items; the together and static modes count as one.
		/// </summary>
		public override uint ItemsCount()
		{
			ViewAnimation type = m_pProps.Animation.Type;
			switch (type)
			{
				case ViewAnimation.AppearSequential: 
				case ViewAnimation.GrowSequential:
					return (uint)m_pData.GetLength(1) * (uint)m_pData.GetLength(0);
        
				default: 
					return 1;
			}
		}

		protected override void InitLabels()
		{
			int i, nIndex;
			int nCategoryCount;
			int nSeriesCount;
      
			// Rows of m_pData are series and columns are categories. Labels are added only for
			// enabled categories, which matches the bars WriteTag draws.
			nSeriesCount = m_pData.GetLength(0);
			nCategoryCount = m_pData.GetLength(1);
      
			m_pLabels.Strings.Clear();
			m_pLabels.Points.Clear();
			for (nIndex = 0; nIndex < nSeriesCount; ++nIndex)
			{
				for(i = 0; i < nCategoryCount; ++i)
				{
					if (m_pProps.ViewItems[i].Enabled)
					{
						m_pLabels.Strings.Add(DoubleToFormattedString(m_pData[nIndex, i]));
						Rectangle rc = GetRectangle(nIndex, i);
						int nSign = 1;
						if (Math.Sign(m_pData[nIndex, i]) <= -1)
							nSign = -nSign;
						// The label sits just past the bar's value end. A positive bar with Right
						// 200 and label width 40 centres it at 220; a negative bar has negative
						// width, so Right is its left end and the label moves left by half its
						// width.
						Point pt = new Point((m_pLabels.StringSize(m_pLabels.Strings.Count - 1).Width * nSign) / 2 + rc.Right, (rc.Bottom + rc.Top) / 2);
						m_pLabels.Points.Add(pt);
					}
				}
			}
			m_pLabels.xAlign = LabelAlignX.LabelXCenter;
			m_pLabels.yAlign = LabelAlignY.LabelYCenter;
		}

		protected override void InitData()
		{
		}

		#endregion

		#region Implementation

		protected override Rectangle GetRectangle(int nSeries, int nCategory)
		{

			if (nSeries >= 0 && nSeries <= m_pData.GetLength(0) && nCategory >= 0 && nCategory <= m_pData.GetLength(1))
			{
				int nOffset = 0;
				int i;
				int nCount = m_pData.GetLength(1);
				uint j;
				int nX, nY, nWidth, nBarStep;
				int nBarHeight;
				double fAxisMajorUnitLength;
				Point pt;
        
				for (i = 0; i < nCount; ++i)
					nOffset += m_pProps.ViewItems[i].WidthInTwips;

				// Pixels per data unit: one horizontal major unit spans m_fNumAxisMajorUnits of
				// value, so a value of 3 with a unit of 60 px and 2 units per step is 90 px wide.
				fAxisMajorUnitLength = m_pHorizontalAxis.MajorUnitLength / m_fNumAxisMajorUnits;
				nWidth = (int)(m_pData[nSeries, nCategory] * fAxisMajorUnitLength);

				// Each series band, one vertical major unit, is cut into categoryCount + 1 steps,
				// which leaves one step spare. The bar height also gives up the summed
				// WidthInTwips of all categories; a unit of 120 with 3 categories and widths
				// summing to 0 gives step and height 30.
				nBarHeight = (int)((m_pVerticalAxis.MajorUnitLength - nOffset) / (m_pData.GetLength(1) + 1));
				nBarStep = (int)(m_pVerticalAxis.MajorUnitLength / (m_pData.GetLength(1) + 1));
        
				// Unsigned wraparound makes MajorTicksCount + j equal MajorTicksCount - 1 -
				// nSeries, so series 0 takes the last major tick and each later series an earlier
				// one.
				j = (uint)(-1 - nSeries);
				pt = m_pVerticalAxis.MajorTick(m_pVerticalAxis.MajorTicksCount + j);
				nX = pt.X;
				pt = m_pVerticalAxis.MajorTick(m_pVerticalAxis.MajorTicksCount + j);
				// Categories step away from the tick: with step 30, category 0 spans Y - 45 to Y -
				// 15 and category 2 spans Y - 105 to Y - 75.
				nY = pt.Y + nBarStep / -2 - (nCategory + 1) * nBarStep;
        
				return new Rectangle(nX , nY, nWidth, nBarHeight);
			}
			return Rectangle.Empty;
		}
		#endregion

		#region Animation support

		protected override unsafe void Animation0(uint frameNumber)
		{
			// On the first frame only, every bar morphs from its own final rectangle and is placed
			// at ratio 65535. Setting m_nCurrentItem to ItemsCount() leaves no items pending.
			if (frameNumber == m_nFirstFrame)
			{
				int i, j;
				int nOuterCount = m_pData.GetLength(0);
				int nInnerCount = m_pData.GetLength(1);
				for (j = 0; j < nOuterCount; ++j)
					for (i = 0; i < nInnerCount; ++i)
					{
						Rectangle rc = GetRectangle(j, i);
						Rectangle rect = rc;
						WriteTag(false, j, i, rect);
						Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - nInnerCount * j - i - (int)m_pLabels.DepthLayers(), 65535);
					}
				m_nCurrentItem = ItemsCount();
			}
		}
  
		protected override unsafe void Animation1(uint frameNumber)
		{
			int i, j;
			int nOuterCount = m_pData.GetLength(0);
			int nInnerCount = m_pData.GetLength(1);
			
			if (frameNumber == m_nFirstFrame)
			{
				for (j = 0; j < nOuterCount; ++j)
					for (i = 0; i < nInnerCount; ++i)
					{
						Rectangle rc = GetRectangle(j, i);
						Rectangle rect = rc;
						WriteTag(true, j, i, rect);
					}
			}
			uint nSeriesLeft;
			int column;
			// nSeriesLeft only counts the series down while j steps through them. column = j *
			// categoryCount, so each depth equals the one WriteTag used for that cell.
			for (j = 0, column = 0, nSeriesLeft = (uint)nOuterCount; nSeriesLeft > 0; --nSeriesLeft, ++j, column = j * nInnerCount)
				for (i = 0; i < nInnerCount; ++i)
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - column - i - (int)m_pLabels.DepthLayers(), 
						(int)(CurrentRatio() * 65535) );
		}

		protected override unsafe void Animation2(uint frameNumber)
		{
			int i;
			if (m_nCurrentItemFrame == 0)
			{
				// Items run series-major: with 3 categories, item 7 is series 2, category 1, and
				// m_nDepth - layers - 7 equals WriteTag's depth for that cell.
				i = (int)m_nCurrentItem / m_pData.GetLength(1);
				int j = (int)m_nCurrentItem % m_pData.GetLength(1);
				Rectangle rc = GetRectangle(i, j);
				Rectangle rect = rc;
				WriteTag(true, i, j, rect);
			}
			Module.PlaceObject(m_pSWFBuilder, (int)(m_nDepth - m_pLabels.DepthLayers() - m_nCurrentItem), (int) (CurrentRatio() * 65535) );
		}

		protected override unsafe void Animation3(uint frameNumber)
		{
			int i, j;
			int nOuterCount = m_pData.GetLength(0);
			int nInnerCount = m_pData.GetLength(1);

			if (frameNumber == m_nFirstFrame)
			{
				for (j = 0; j < nOuterCount; ++j)
					for (i = 0; i < nInnerCount; ++i)
					{
						Rectangle rc = GetRectangle(j, i);
						Rectangle rect = rc;
						Rectangle tmpRect = rect;
						// A 1-pixel-wide start at the bar's own X makes the bar grow from its axis
						// end out to its full width.
						tmpRect.Width = 1;
						WriteTag(false, j, i, tmpRect );
					}
			}
			uint nSeriesLeft;
			int column;
			for (j = 0, column = 0, nSeriesLeft = (uint)nOuterCount; nSeriesLeft > 0; --nSeriesLeft, ++j, column = j * nInnerCount)
				for (i = 0; i < nInnerCount; ++i)
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - column - i - (int)m_pLabels.DepthLayers(), 
						(int) (CurrentRatio() * 65535) );
		}

		protected override unsafe void Animation4(uint frameNumber)
		{
			if (m_nCurrentItemFrame == 0)
			{
				int i = (int)m_nCurrentItem / m_pData.GetLength(1);
				int j = (int)m_nCurrentItem % m_pData.GetLength(1);
				Rectangle rc = GetRectangle(i, j);
				Rectangle rect = rc;
				Rectangle tmpRect = rect;
				tmpRect.Width = 1;
				WriteTag(false, i, j, tmpRect );
			}
			Module.PlaceObject(m_pSWFBuilder, (int)(m_nDepth - m_pLabels.DepthLayers() - m_nCurrentItem), 
				(int) (CurrentRatio() * 65535) );
		}
		#endregion
	}

	/// <summary>
	/// Represents sum row view. Every category row is sum devided proportionally to the values.
	/// </summary>
	internal class CSumRowView : CRowView
	{
		public CSumRowView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		public override uint ItemsCount()
		{
			// The sequential modes here animate one whole series bar at a time, so the item count
			// is the series count.
			return (m_pProps.Animation.Type == ViewAnimation.AppearSequential || m_pProps.Animation.Type == ViewAnimation.GrowSequential) ? (uint)m_pData.GetLength(0) : 1;
		}

		protected override void InitLabels()
		{
			m_pLabels.Strings.Clear();
			m_pLabels.Points.Clear();
			for (int nIndex = 0; nIndex < m_pData.GetLength(0); ++nIndex)
			{
				for (int i = 0; i < m_pData.GetLength(1); ++i)
				{
					if (m_pProps.ViewItems[i].Enabled)
					{
						m_pLabels.Strings.Add(DoubleToFormattedString(m_pData[nIndex, i]));
						Rectangle rc = GetRectangle(nIndex, i);
						m_pLabels.Points.Add(new Point((rc.Left + rc.Right) / 2, (rc.Bottom + rc.Top) / 2));
					}
				}
			}
			m_pLabels.xAlign = LabelAlignX.LabelXCenter;
			m_pLabels.yAlign = LabelAlignY.LabelYCenter;
		}

		protected override void InitData()
		{
			InitDataSum();
		}

		#endregion
		#region Implementation

		protected override Rectangle GetRectangle(int nSeries, int nCategory)
		{
			if (nSeries >= 0 && nSeries <= m_pData.GetLength(0) && nCategory >= 0 && nCategory <= m_pData.GetLength(1))
			{
				int i;
				double fXLength = 0;
				int nY;
				int nHeight;
				uint j;
				int nX;
				double fAxisMajorUnitLength;
        
				fAxisMajorUnitLength = m_pHorizontalAxis.MajorUnitLength / m_fNumAxisMajorUnits;

				// fXLength ends as the furthest earlier value in the same direction as this cell:
				// the largest non-negative value for a non-negative cell, or the most negative one
				// for a negative cell. A row of 10, 25, 40 gives 25 for category 2, so that
				// segment spans 25 to 40.
				for (i = 0; i < nCategory; ++i)
					if (((m_pData[nSeries, nCategory] >= 0) && (m_pData[nSeries, i] >= 0) && (fXLength < m_pData[nSeries, i]))
						|| ((m_pData[nSeries, nCategory] < 0) && (m_pData[nSeries, i ] < 0) && (fXLength > m_pData[nSeries, i]) ) )
						fXLength = m_pData[nSeries, i];
				int nLeft = (int)(fXLength * fAxisMajorUnitLength);
				int nRight = (int)(m_pData[nSeries, nCategory] * fAxisMajorUnitLength);
      
				// Bars are half a major unit tall. Because j wraps, the tick used is
				// MajorTicksCount - 2 - nSeries, and nY lies half the bar's height from that
				// tick's Y.
				nHeight = (int)(m_pVerticalAxis.MajorUnitLength * 0.5);

				j = (uint)(-2 - nSeries);
				Point pt = m_pVerticalAxis.MajorTick(m_pVerticalAxis.MajorTicksCount + j);
				nY = pt.Y + nHeight / 2;
				int nOffset;
				// Non-empty segments are inset by half the category's WidthInTwips at each end.
				// With left 50, right 80 and width 4, X is tick X + 52 and the width is 26;
				// negative segments mirror this.
				if (Math.Abs(nLeft - nRight) > 0)
					nOffset = m_pProps.ViewItems[nCategory].WidthInTwips  / 2 ;
				else
					nOffset = 0;
				pt = m_pVerticalAxis.MajorTick(m_pVerticalAxis.MajorTicksCount + j);
				nX = pt.X + ((m_pData[nSeries, nCategory] >= 0) ? nOffset : -nOffset) + nLeft;
				return new Rectangle(nX, nY, nRight 
					- ((m_pData[nSeries, nCategory] >= 0) ? ( nOffset << 1) : (-nOffset << 1)) 
					- nLeft , nHeight);
			}
			return Rectangle.Empty;
		}

		#endregion

		#region Animation support

		protected override unsafe void Animation0(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
			{
				int i, j;
				int nOuterCount = m_pData.GetLength(0);
				int nInnerCount = m_pData.GetLength(1);
				for (j = 0; j < nOuterCount; ++j)
					for (i = 0; i < nInnerCount; ++i)
					{
						Rectangle rc = GetRectangle(j, i);
						Rectangle rect = rc;
						WriteTag(false, j, i, rect);
						Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - nInnerCount * j - i - (int)m_pLabels.DepthLayers(), 65535);
					}
				m_nCurrentItem = ItemsCount();
			}
		}
  
		protected override unsafe void Animation1(uint frameNumber)
		{
			int i, j;
			int nOuterCount = m_pData.GetLength(0);
			int nInnerCount = m_pData.GetLength(1);
			
			if (frameNumber == m_nFirstFrame)
			{
				for (j = 0; j < nOuterCount; ++j)
					for (i = 0; i < nInnerCount; ++i)
					{
						Rectangle rc = GetRectangle(j, i);
						Rectangle rect = rc;
						WriteTag(true, j, i, rect);
					}
			}
			uint nSeriesLeft;
			int column;
			for (j = 0, column = 0, nSeriesLeft = (uint)nOuterCount; nSeriesLeft > 0; --nSeriesLeft, ++j, column = j * nInnerCount)
				for (i = 0; i < nInnerCount; ++i)
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - column - i - (int)m_pLabels.DepthLayers(), (int) (CurrentRatio() * 65535) );
		}

		protected override unsafe void Animation2(uint frameNumber)
		{
			int i;
			int nCount = m_pData.GetLength(1);
      
			if (m_nCurrentItemFrame == 0)
			{
				// An item here is one series: all its categories are written on the item's first
				// frame. Columns item * categoryCount up to the next series give the matching
				// depths.
				for (i = 0; i < nCount; ++i)
				{
					Rectangle rc = GetRectangle((int)m_nCurrentItem, i);
					Rectangle rect = rc;
					WriteTag(true, (int)m_nCurrentItem, i, rect);
				}
			}
			int nEnd = ((int)m_nCurrentItem + 1) * nCount;
			int column;
			for (column = (int)m_nCurrentItem * nCount; column < nEnd; ++column)
				Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - column - (int)m_pLabels.DepthLayers(), 
					(int) (CurrentRatio() * 65535) );
		}

		protected override unsafe void Animation3(uint frameNumber)
		{
			int i, j;
			int nOuterCount = m_pData.GetLength(0);
			int nInnerCount = m_pData.GetLength(1);

			if (frameNumber == m_nFirstFrame)
			{
				int nX;
				Point pt = m_pVerticalAxis.Tick(0);
				nX = pt.X;
				for (j = 0; j < nOuterCount; ++j)
					for (i = 0; i < nInnerCount; ++i)
					{
						Rectangle rc = GetRectangle(j, i);
						Rectangle rect = rc;
						Rectangle tmpRect = rect;
						// Segments start as a 1-pixel sliver at the vertical axis line, not at
						// their own left edge, so every segment of a bar grows out from the axis.
						tmpRect.X = nX;
						tmpRect.Width = 1;
						WriteTag(false, j, i, tmpRect );
					}
			}
			uint nSeriesLeft;
			int column;
			for (j = 0, column = 0, nSeriesLeft = (uint)nOuterCount; nSeriesLeft > 0; --nSeriesLeft, ++j, column = j * nInnerCount)
				for (i = 0; i < nInnerCount; ++i)
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - column - i - (int)m_pLabels.DepthLayers(), 
						(int) (CurrentRatio() * 65535) );
		}

		protected override unsafe void Animation4(uint frameNumber)
		{
			
			int i;
			int nCount = m_pData.GetLength(1);
      
			if (m_nCurrentItemFrame == 0)
			{
				// Uses the same axis-line start as the grow-together step, but only for the
				// current series, on that item's first frame.
				int nX;
				Point pt = m_pVerticalAxis.Tick(0);
				nX = pt.X;
				for (i = 0; i < nCount; ++i)
				{
					Rectangle rc = GetRectangle((int)m_nCurrentItem, i);
					Rectangle rect = rc;
					Rectangle tmpRect = rect;
					tmpRect.X = nX;
					tmpRect.Width = 1;
					WriteTag(false, (int)m_nCurrentItem, i, tmpRect );
				}
			}
			int nEnd = ((int)m_nCurrentItem + 1) * nCount;
			int column;
			for (column = (int)m_nCurrentItem * nCount; column < nEnd; ++column)
				Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - column - (int)m_pLabels.DepthLayers(), 
					(int) (CurrentRatio() * 65535) );
		}
		#endregion
	}

	/// <summary>
	/// Represents normalized bar row view. Every category row is sum normalized devided proportionally to the values.
	/// </summary>
	internal class CNormSumRowView : CSumRowView
	{
		public CNormSumRowView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		/// <summary>
		/// Differs from CSumRowView only in how InitData prepares the values.
		/// </summary>
		protected override void InitData()
		{
			InitDataNormSum();
		}

		#endregion

	}
}
