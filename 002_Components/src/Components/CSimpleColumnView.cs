using System;
using System.Drawing;

namespace Dalrivex.Charting.Components
{
	///<summary>
	///Defines an interface of programming for column histogram with "Simple" status.
	///</summary>
	internal class CSimpleColumnView : CColumnView
	{
		public CSimpleColumnView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		///<summary>
		///Returns number of components, for which it is necessary to write
		///sequence of SWF tags in a file.
		///</summary>
		///<returns>Number of components.</returns>
		public override uint ItemsCount()
		{
			// Sequential animations make every column a separate item (series × categories).
			// Example: 3 series × 4 categories gives 12 items. All other types write all columns
			// as one item.
			switch (this.m_pProps.Animation.Type)
			{
				case ViewAnimation.AppearSequential:
				case ViewAnimation.GrowSequential:
					return (uint) (m_pData.GetLength(1) * m_pData.GetLength(0));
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
				for (j = 0; j < nCategoryCount; j++)
				{							
					// Only enabled categories get labels, so label indices diverge from data
					// positions when any category is disabled.
					if (m_pProps.ViewItems[j].Enabled)
					{
						m_pLabels.Strings.Add( DoubleToFormattedString(m_pData[i, j]) );
						
						Rectangle rect = GetRectangle(i, j);

						// yCoef flips the label offset so the label sits just past the column end:
						// above positive columns and below negative ones.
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
	
		/// <summary>
		/// Values are used as stored; nothing is accumulated, unlike the sum view.
		/// </summary>
		protected override void			InitData()
		{
		}

		protected override Rectangle	GetRectangle(int nSeries, int nCategory)
		{
			if (nSeries < 0 || nSeries > m_pData.GetLength(0) || nCategory < 0 || nCategory > m_pData.GetLength(1))
			{
				return (Rectangle.Empty);
			}

			int				i,
				wAllColumns = 0,
				yOffset;

			int				nCategories = m_pData.GetLength(1);

			for (i = 0; i < nCategories; ++i)
			{
				wAllColumns = m_pProps.ViewItems[i].WidthInTwips + wAllColumns;
			}
			
			Rectangle		to = new Rectangle();
			
			// Length of fractional part of view with "Numeric" status in one point of axis
			double			unit = m_pVerticalAxis.MajorUnitLength / m_fNumAxisMajorUnits;

			// Each horizontal major unit is split into nCategories + 1 slots. Example: unit 1000,
			// 3 categories, widths summing to 200 gives columnStep 250 and columnWidth 200.
			int				columnWidth = (int) ( (m_pHorizontalAxis.MajorUnitLength - wAllColumns) / (m_pData.GetLength(1) + 1) ),
				columnStep = (int) (m_pHorizontalAxis.MajorUnitLength / (m_pData.GetLength(1) + 1) );
			
			// A positive value gives a negative height, so the column rises upward from the axis
			// baseline.
			int				height = (int) (-(m_pData[nSeries, nCategory] * unit));
			
			int				x = m_pHorizontalAxis.MajorTick((uint)nSeries).X + columnStep * nCategory + columnStep / 2;
			
				yOffset = m_pHorizontalAxis.MajorTick((uint)nSeries).Y;
			
			to = new Rectangle(x, yOffset, columnWidth, height);

			return to;
		}

		protected override unsafe void	Animation0(uint frameNumber)
		{
			// If it is first frame,

			if (frameNumber == m_nFirstFrame)
			{
				int				i,
					j;
				int				nSeriesCount, nCategoryCount;

				nSeriesCount = m_pData.GetLength(0);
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

						// The column depth is m_nDepth minus the label layers minus
						// (nCategoryCount*i + j). The other animations rebuild the same index, so
						// it must stay series-major.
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
					// k grows by nCategoryCount per series, so k + j repeats the Animation0 index.
					// Every frame re-places all columns at CurrentRatio() scaled to 0–65535.
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - k - j - (int)m_pLabels.DepthLayers(), (int)(this.CurrentRatio() * 65535));
				}

				k += nCategoryCount;
			}
		}

		protected override unsafe void	Animation2(uint frameNumber)
		{
			int				i,
				j;

			// If it is first frame, points are not moved *, all points of current item are created.
			// 
			// *)However, it is rather dishonestly. Probably, temporal shift would be more demonstrative here.

			if (this.m_nCurrentItemFrame == 0)
			{
                // The flat item index is decoded series-major. Example: 4 categories and item 6
                // give series 1, category 2. Its depth offset 6 equals 4*1 + 2, matching
                // Animation0.
                i = (int) (m_nCurrentItem / (uint) ( m_pData.GetLength(1) ));
                j = (int) (m_nCurrentItem % (uint) ( m_pData.GetLength(1) ));
				Rectangle		to = GetRectangle(i, j);

				WriteTag(true, i, j, to);
			}

			// There is an innovation of each item, which is defined by m_nCurrentItem.
			
			Module.PlaceObject(m_pSWFBuilder, (int) (m_nDepth - m_pLabels.DepthLayers() - m_nCurrentItem), (int)(this.CurrentRatio() * 65535));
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
				// It creates innovation of each column..
				for (i = 0; i < nSeriesCount; i++)
				{
					for (j = 0; j < nCategoryCount; j++)
					{
						Rectangle		to = GetRectangle(i, j);
						Rectangle		rect = to;

						// A height of 1 gives an almost flat start state for the grow animation.
						rect.Height = 1;
						
						// ...in the initial state, which is defined by "InitialState", and the final one this
						// collected columns parameters
						WriteTag(false, i, j, rect);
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
			int				i,
				j;

			// If it is first frame, points are not moved *, all points of current item are created.

			// *)However, it is rather dishonestly. Probably, temporal shift would be more demonstrative here.

			if (this.m_nCurrentItemFrame == 0)
			{
                i = (int) (m_nCurrentItem / (uint) ( m_pData.GetLength(1) ));
                j = (int) (m_nCurrentItem % (uint) ( m_pData.GetLength(1) ));
				Rectangle		to = GetRectangle(i, j);
				Rectangle		rect = to;

				rect.Height = 1;

				WriteTag(false, i, j, rect);
			}

			
			// There is an temporal innovation of point, which is defined by m_nCurrentItem
			Module.PlaceObject(m_pSWFBuilder, (int) (m_nDepth - m_pLabels.DepthLayers() - m_nCurrentItem), (int)(this.CurrentRatio() * 65535));
		}

	}
}
