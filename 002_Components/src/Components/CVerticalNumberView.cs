/*
 * Lays out a chart with numeric labels on the vertical axis and series names on the horizontal
 * axis. InitAxes builds the vertical axis first, because its size sets the horizontal axis length.
 * It then shortens the vertical axis and starts the horizontal axis at the tick chosen by
 * NumAxisGetZeroIndex.
 */
using System.Drawing;
using System.Collections;

namespace Dalrivex.Charting.Components
{
	///<summary>
	///Forms a program interface for work with axis view of type NumberAxis.
	///</summary>
	internal class CVerticalNumberView : CAxisView
	{
		public CVerticalNumberView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		/// <summary>
		/// Series names live only as horizontal axis labels, so this property reads and writes them
		/// there.
		/// </summary>
		public override ArrayList Series 
		{
			get 
			{
				return m_pHorizontalAxis.LabelsStrings;
			}
			set
			{
				m_pHorizontalAxis.LabelsStrings = value;
			}
		}

		///<summary>
		///Performs initialization of axes located on view.
		///</summary>
		protected override void		InitAxes()
		{
			int				nNumTicksCount, nMinZeroDist, nMaxZeroDist;
			Point			tick1,
							tick2;
			Size			vAxisSize,
							hAxisSize,
							labelsSize;

			// Graphical vertical axis

			// Ticks
			if(m_pProps.NumAxisMinorUnits < 2)
			{
				// Fewer than two minor units gives no ticks between major ticks; n units need n-1
				// ticks, so 4 gives 3.
				nNumTicksCount = 0;
			}
			else
			{
				nNumTicksCount = (int)m_pProps.NumAxisMinorUnits - 1;
			}
			
			m_pVerticalAxis.MinorTicksCount = (uint)nNumTicksCount;

			// Labels
			
			m_pVerticalAxis.Strings = NumAxisGenerateLabels();
			m_pVerticalAxis.LabelsPosition = AxisLabelType.LabelsOnTicks;

			// Length
			m_pVerticalAxis.Length = (uint)m_Rectangle.Height;

			vAxisSize = m_pVerticalAxis.ComponentSize();
			labelsSize = vAxisSize;

			// Graphical horizontal axis
			
            m_pHorizontalAxis.LabelsPosition = AxisLabelType.LabelsBetweenTicks;
			// The horizontal axis starts after the vertical axis labels, so it is narrowed by
			// their width.
			m_pHorizontalAxis.Length = (uint)(m_Rectangle.Width - labelsSize.Width);
			hAxisSize = m_pHorizontalAxis.ComponentSize();

			
			nMinZeroDist = labelsSize.Height -  m_Rectangle.Height ;
			nMaxZeroDist = hAxisSize.Height - (int)(m_pVerticalAxis.MajorUnitLength * NumAxisGetZeroIndex());

			if (nMinZeroDist<0)
			{
				nMinZeroDist = 0;
			}
			
			// Only the positive part of nMaxZeroDist is removed here; nMinZeroDist was already
			// clamped to zero above.
			m_pVerticalAxis.Length = m_pVerticalAxis.Length - (uint)(((nMaxZeroDist>0)?nMaxZeroDist:0)) - (uint)nMinZeroDist;

			tick1 = new Point(m_Rectangle.X + labelsSize.Width, m_Rectangle.Y + nMinZeroDist/2);									 
			m_pVerticalAxis.BeginPoint = tick1;

			// Major ticks are counted back from the last one, so 5 ticks with zero index 1 pick
			// tick 3.
			tick2 = m_pVerticalAxis.MajorTick(m_pVerticalAxis.MajorTicksCount - (uint)NumAxisGetZeroIndex() - 1);

			m_pHorizontalAxis.BeginPoint = tick2;
		}
	}
}
