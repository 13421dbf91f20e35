using System;
using System.Drawing;

namespace Dalrivex.Charting.Components
{
	///<summary>
	///Forms a program interface for work with pie.
	///</summary>
	internal partial class CPieView : CNonAxisView
	{
		public CPieView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		///<summary>
		///Returns number of components, for which it is necessary to write
		///sequence of SWF tags in a file.
		///</summary>
		///<returns>Number of components.</returns>
		public override uint ItemsCount()
		{
			int i, nActiveSeriesCount;

			switch (this.m_pProps.Animation.Type)
			{
				case ViewAnimation.AppearSequential:
				case ViewAnimation.GrowSequential:
					for (nActiveSeriesCount = 0, i = 0; i < m_pData.GetLength(0); i++)
					{
						if ((Math.Abs(m_pData[i, 0]) > 0.0000001))
						{
							nActiveSeriesCount++;
						}
					}
					// At least one item is reported, even when every slice is zero.
					return (uint) ((nActiveSeriesCount != 0) ? nActiveSeriesCount : 1);
			}

			return (1);
		}

		///<summary>
		///Initializes labels, which are connected to a chart: the value of each slice, inside it.
		///</summary>
		protected override unsafe void InitLabels()
		{
			int i, nRadius;
			double fStartAngle, fSweepAngle;

			m_pLabels.Strings.Clear();
			m_pLabels.Points.Clear();

			for (i = 0; i < m_pData.GetLength(0); i++)
			{
				Point center = GetPie(i, &nRadius, &fStartAngle, &fSweepAngle);
				if (!center.IsEmpty && m_pProps.ViewItems[i].Enabled)
				{
					m_pLabels.Strings.Add( DoubleToFormattedString(m_pData[i, 0]) );
					fStartAngle += fSweepAngle / 2;
					// The label sits on the slice's bisector at 0.65 of the radius. With sin for x
					// and minus cos for y, angle 0 points up. A radius of 400 puts the label 260
					// from the centre.
					m_pLabels.Points.Add(new Point(center.X + (int)(nRadius * 0.65 * Math.Sin(fStartAngle)), 
						center.Y - (int)(nRadius * 0.65 * Math.Cos(fStartAngle))));
				}
			}

			m_pLabels.xAlign = LabelAlignX.LabelXCenter;
			m_pLabels.yAlign = LabelAlignY.LabelYCenter;
		}

		///<summary>
		///Create SWF tags for view with defined frameNumber.
		///</summary>
		///<param name="frameNumber">Number of frame. Only frames, which are greater or are equal to
		///BeginFrame and are less than EndFrame, are created.</param>
		public override void WriteSWFFrame(uint frameNumber)
		{
			if (!IsWroteToSWF())
			{
				base.WriteSWFFrame(frameNumber);
				
				if ((frameNumber >= m_nFirstFrame) && (!IsWroteToSWFEx()))
				{
					// With no frames per item there is nothing to animate, so the finished pie is
					// placed.
					if (m_nItemFramesCount == 0)
					{
						Animation0(frameNumber);
					}
					else
					{
						switch (this.m_pProps.Animation.Type)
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

		///<summary>
		///Returns parameters of sector of circle for given series.
		///</summary>
		///<param name="series">Number of series.</param>
		///<param name="radius">Radius of circle.</param>
		///<param name="startAngle">Initial angle.</param>
		///<param name="sweepAngle">Angle extent.</param>
		protected unsafe Point GetPie(int series, int* radius, double* startAngle, double* sweepAngle)
		{
			// The early exits return Point.Empty and leave the outputs unwritten: no data, a null
			// output pointer, or a series out of range.
			if (m_pData.GetLength(1) * m_pData.GetLength(0) < 1)
			{
				return Point.Empty;
			}

			if (radius == null || startAngle == null || sweepAngle == null)
			{
				return Point.Empty;
			}

			if (((series < 0) || (series > m_pData.GetLength(0) - 1)))
			{
				return Point.Empty;
			}

			double fAll = 0,
				fBefore = 0,
				fStartAngle, 
				fSweepAngle,
				fCenterX,
				fCenterY;

			Point center;
			// nMin is the shorter side of the rectangle. The radius works out to trunc(0.4 * nMin)
			// minus the item's width, e.g. a side of 1000 and width 20 gives 380.
			int nMin, i;
			fAll = 0;
			fBefore = 0;

			// Calculation of angles for each series.

			if ( m_Rectangle.Width < m_Rectangle.Height )
			{
				nMin = m_Rectangle.Width;
			}
			else
			{
				nMin = m_Rectangle.Height;
			}

			*radius = -m_pProps.ViewItems[series].WidthInTwips - (int) (nMin * -0.4);

			// Calculation of center coordinates	
			fCenterX = (m_Rectangle.Right + m_Rectangle.Left) / 2;
			// The centre is the integer half of each pair of bounds, because the sum is divided as
			// an int before becoming a double.
			fCenterY = (m_Rectangle.Bottom + m_Rectangle.Top) / 2;
			center = new Point( (int) fCenterX, (int) fCenterY );

			// Calculation sum of all data and
			// calculation sum of all data before required
			// series.

			for (i=0; i< m_pData.GetLength(0);i++)
			{
				// Values count by magnitude, so a negative value takes the same share as its
				// positive.
				fAll = Math.Abs(m_pData[i,0]) + fAll;
					if (i < series)
					{
						fBefore = Math.Abs(m_pData[i,0]) + fBefore; 
					}
				
			}

			// If fAll is zero, there are no active series.

			if (Math.Abs(fAll) < 0.0000001)
			{
				// If active series are required and
				// no active series are available, there is nothing
				// to paint.
					if (series  > 0)
					{
						return Point.Empty;
					}
					
					// It is inactive series
					fStartAngle = Module.PI * 2;
					fSweepAngle = Module.PI * 2;
					
					*sweepAngle = fSweepAngle;
					*startAngle = fStartAngle;
					
					return center;
				
			}
			else
			{
				// If current series is not active, there is nothing
				// to paint.
				if (Math.Abs(m_pData[series,0]) < 0.0000001)
				{
					// Zero slices use the same 1e-7 threshold as ItemsCount, so the sequential
					// item count matches the slices that draw.
					return Point.Empty;
				}
				else
				{
					// Part of longitude circle belonging to one pie unit.
					double unit;

					// Angles are in radians from the top, running clockwise. For data [1, 3],
					// series 1 starts at π/2 and sweeps 3π/2.
					unit = 1/(fAll);

					// Sector's initial angle
					fStartAngle = unit * Module.PI * fBefore * 2; 
						
					// Sector's angle size
					fSweepAngle = Math.Abs(m_pData[series,0] * unit) * Module.PI * 2;

					*startAngle = fStartAngle;
					*sweepAngle = fSweepAngle;

					return center;
				}
			}
		}
	}
}
