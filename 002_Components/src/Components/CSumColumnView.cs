using System;
using System.Drawing;

namespace Dalrivex.Charting.Components
{
	///<summary>
	///Defines an interface of programming for column histogram with "Sum" status.
	///</summary>
	internal class CSumColumnView : CColumnView
	{
		public CSumColumnView(CNonAxisView pOldView) : base(pOldView)
		{
		}


		///<summary>
		///Returns number of components, for which it is necessary to write
		///sequence of SWF tags in a file.
		///</summary>
		///<returns>Number of components.</returns>
		public override uint ItemsCount()
		{
			// Sequential animations treat each series, meaning a whole stacked column, as one
			// item. All other types write everything as a single item.
			switch (this.m_pProps.Animation.Type)
			{
				case ViewAnimation.AppearSequential:
				case ViewAnimation.GrowSequential:
					return (uint) m_pData.GetLength(0);
			}

			return (1);
		}

		///<summary>
		///Initializes labels, which are connected to a chart.
		///</summary>
		protected override void			InitLabels()
		{
			int				i, 
				j;

			Size			labelSize;
			Point			currCenter;

			int				nSeriesCount = m_pData.GetLength(0), 
				nCategoryCount = m_pData.GetLength(1);

			m_pLabels.Strings.Clear();
			m_pLabels.Points.Clear();

			for (i = 0; i < nSeriesCount; i++)
			{
				for (j=0; j< nCategoryCount; j++)
				{							
					// Labels are added only for enabled categories. Label indices then stop
					// matching series-by-category positions once any category is disabled.
					if (m_pProps.ViewItems[j].Enabled)
					{

						m_pLabels.Strings.Add( DoubleToFormattedString(m_pData[i, j]) );

						Rectangle rect = GetRectangle(i, j);
						// The label sits half a label height beyond the column end: above positive
						// columns and below negative ones.
						int	yCoef = (System.Math.Sign(m_pData[i, j]) <= -1) ? -1 : 1;
					
						labelSize = m_pLabels.StringSize(m_pLabels.Strings.Count - 1);

						currCenter = new Point((rect.Right + rect.Left) / 2, rect.Bottom - labelSize.Height * yCoef / 2);
						m_pLabels.Points.Add(currCenter);
					}

				}
				
			}

			m_pLabels.xAlign = LabelAlignX.LabelXCenter;
			m_pLabels.yAlign = LabelAlignY.LabelYCenter;
		}
	
		protected override void			InitData()
		{
			InitDataSum();
		}

		protected override Rectangle	GetRectangle(int nSeries, int nCategory)
		{

			if (nSeries < 0 || nSeries > m_pData.GetLength(0) || nCategory < 0 || nCategory > m_pData.GetLength(1))
			{
				return (Rectangle.Empty);
			}

			Rectangle		to = new Rectangle();
			
			double			unit = m_pVerticalAxis.MajorUnitLength / m_fNumAxisMajorUnits;

			double			diff = 0;
			int				i, 
				width;

			// Find the second part of rectangle (first - ok)

			for (i = 0, diff = 0; i < nCategory; i++)
			{
				if 
					( 
					 (m_pData[nSeries, nCategory] > 0 && m_pData[nSeries, i] > 0 && diff < m_pData[nSeries, i]) 
					    ||
					 (m_pData[nSeries, nCategory] < 0 && m_pData[nSeries, i] < 0 && diff > m_pData[nSeries, i])
					)
				{
					diff = -m_pData[nSeries, i];
				}
			}

			int				halfWidth;
			int				offsetHeight, height;

			// The column is half a major unit wide and starts a quarter unit past the series tick,
			// so it is centred in its unit.
			width = (int) (m_pHorizontalAxis.MajorUnitLength * 0.5);
			// The segment runs from the level of diff to the level of this value. Example: row [2,
			// 5, 3], category 1 spans from 2 to 5 units above the baseline.
			offsetHeight = (int) (diff * unit);
			height = (int) (-(m_pData[nSeries, nCategory] * unit));

			int				x = m_pHorizontalAxis.MajorTick((uint)nSeries).X + width / 2;
			
			// A segment with nonzero height is extended by half the item's WidthInTwips at each
			// end. Zero-height segments are not extended. For a value of 0, diff and height are
			// both 0, so halfWidth is 0.
			if (Math.Abs(offsetHeight - height) > 0)
			{
				halfWidth = m_pProps.ViewItems[nCategory].WidthInTwips / 2;
			}
			else
			{
				halfWidth = 0;
			}

			int				offsetY = 0;
			if (m_pData[nSeries, nCategory] > 0)
			{
				offsetY = halfWidth;
			}
			else
			{
				offsetY = -halfWidth;
			}

			int				y = m_pHorizontalAxis.MajorTick((uint)nSeries).Y + (offsetHeight - offsetY);
			int				widthRectangle;

			if (m_pData[nSeries, nCategory] >= 0)
			{
				widthRectangle = halfWidth << 1;
			}
			else
			{
				widthRectangle = halfWidth * -2;
			}
			
			to = new Rectangle(x, y, width, widthRectangle - offsetHeight + height);

			return to;
		}

		protected override unsafe void	Animation0(uint frameNumber)
		{
			// If it is first frame

			if (frameNumber == m_nFirstFrame)
			{
				int				i,
					j;

				int			nSeriesCount = m_pData.GetLength(0),
					nCategoryCount = m_pData.GetLength(1);
				
				// Innovation of each point...
				for (i = 0; i < nSeriesCount; i++)
				{

					for (j = 0; j < nCategoryCount; j++)
					{						
						Rectangle		to = GetRectangle(i, j);
						Rectangle		rect = to;

						// ...is created in initial state, which is defined by "InitialState", and in a final state with these
						// collected parameters
						WriteTag(false, i, j, rect);

						// Each segment sits at m_nDepth minus the label layers minus
						// (nCategoryCount*i + j). Every animation must use the same index so that
						// it moves the segment it created.
						Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - nCategoryCount * i - j - (int)m_pLabels.DepthLayers(), 65535);
					}

				}
				
				// It will be only one frame
				m_nCurrentItem = ItemsCount();
			}
		}

		protected override unsafe void	Animation1(uint frameNumber)
		{
			int				i,
				j,
				k;

			int			nSeriesCount = m_pData.GetLength(0),
				nCategoryCount = m_pData.GetLength(1);

			// If it is first frame,
			if (frameNumber == m_nFirstFrame)
			{
				// Innovation of each point...
				for (i = 0; i < nSeriesCount; ++i)
				{
					
					for (j = 0; j < nCategoryCount; ++j)
					{
						Rectangle		to = GetRectangle(i, j);
						Rectangle		rect = to;

						// 
						// ..is created in initial state, which is defined by "InitialState", and in a final state with these
						// collected parameters
						WriteTag(true, i, j, rect);
					}
				}
			}

			// There is a temporal shift for each point of histogram from bottom to top. Movement
			// starts from leftmost points of histogram and ends by rightmost points

			for (i = 0, k = 0; i < nSeriesCount; i++)
			{
				for (j = 0; j < nCategoryCount; j++)
				{
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - k - j - (int)m_pLabels.DepthLayers(), (int)(this.CurrentRatio() * 65535));
				}

				k += nCategoryCount;
			}
		}

		protected override unsafe void	Animation2(uint frameNumber)
		{
			int				i;
			
			int			nLength;
			
			nLength = m_pData.GetLength(1);

			// If it is first frame, points are not moved *, all points of current item are created.
			// 
			// *)However, it is rather dishonestly. Probably, temporal shift would be more demonstrative here.

			if (m_nCurrentItemFrame == 0)
			{
				for (i = 0; i < nLength; i++)
				{
                    // On the item's first frame, every category segment of series m_nCurrentItem
                    // is created.
                    System.Drawing.Rectangle	to = GetRectangle((int) m_nCurrentItem, i);
					Rectangle		rect = to;

					WriteTag(true, (int)m_nCurrentItem, i, rect);
				}
			}

			int				k, 
				end;
			
			// The depth indices for this series are item*nLength up to (item+1)*nLength-1. These
			// equal nCategoryCount*i + j as used in Animation0. Example: 4 categories, item 2
			// gives 8..11.
			end = ((int)m_nCurrentItem + 1) * nLength;
			for (k = (int)m_nCurrentItem * nLength; k < end; k++)
			{
				Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - k - (int)m_pLabels.DepthLayers(), (int)(this.CurrentRatio() * 65535));
			}
		}

		protected override unsafe void	Animation3(uint frameNumber)
		{
			int				i,
				j,
				k;

			int			nSeriesCount = m_pData.GetLength(0),
				nCategoryCount = m_pData.GetLength(1);

			// If it is first frame,
			if (frameNumber == m_nFirstFrame)
			{

				// Get initial y coordinate
				Point		tick0 = m_pHorizontalAxis.Tick(0);
				// The start state is flattened to the y of the horizontal axis's first tick with
				// height 1. Segments then grow from the baseline, not from their own lower edge.
				int			yInitial = tick0.Y;
				
				// It creates innovation of each column..
				for (i = 0; i < nSeriesCount; i++)
				{
					
					for (j = 0; j < nCategoryCount; j++)
					{
						Rectangle		fromRect = GetRectangle(i, j), toRect;

						toRect = fromRect;
						toRect.Y = yInitial;
						toRect.Height = 1;
						
						// ...in the initial state, which is defined by "InitialState", and the final one this
						// collected columns parameters
						WriteTag(false, i, j, toRect);
					}
				}
			}

			// A temporal shift of points of each column is being organized from the bottom upwards. 
			// Shift is started from leftmost column and is finished by rightmost columns.		
			for (i = 0, k = 0; i < nSeriesCount; i++)
			{
				
				for (j = 0; j < nCategoryCount; j++)
				{
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - k - j - (int)m_pLabels.DepthLayers(), (int)(this.CurrentRatio() * 65535));
				}
				
				k += nCategoryCount;
			}
		}

		protected override unsafe void	Animation4(uint frameNumber)
		{
			int				j;
			
			int			nCategoryCount;
			
			nCategoryCount = m_pData.GetLength(1);
			
			// If it is first frame, points are not moved* all points of current item are created.
			// 
			// *)However, it is rather dishonestly. Probably, temporal shift would be more demonstrative here.

			if (m_nCurrentItemFrame == 0)
			{
                int			yInitial;
				// This uses the same flattened start as Animation3, but only for the series of the
				// current item.
				Point		tick0 = m_pHorizontalAxis.Tick(0);

                yInitial = tick0.Y;

				// It creates innovation of each column..
				for (j = 0; j < nCategoryCount; j++)
				{
					Rectangle	fullRect = GetRectangle((int)m_nCurrentItem, j);
					Rectangle	toRect;
					
					toRect = fullRect;
					toRect.Y = yInitial;
					toRect.Height = 1;
					
					// ...in the initial state, which is defined by "InitialState", and the final one this
					// collected columns parameters
					WriteTag(false, (int)m_nCurrentItem, j, toRect);
				}
			}

			// A temporal shift of points of each column is being organized from the bottom upwards. 
			// Shift is started from leftmost column and is finished by rightmost columns.		
			int			k, end;
			
			end = ((int)m_nCurrentItem + 1) * nCategoryCount;
			for (k = (int)m_nCurrentItem * nCategoryCount; k < end; k++)
			{
				Module.PlaceObject( m_pSWFBuilder, (int)m_nDepth - k - (int)m_pLabels.DepthLayers(), (int)(this.CurrentRatio() * 65535) );
			}
		}
	}
}
