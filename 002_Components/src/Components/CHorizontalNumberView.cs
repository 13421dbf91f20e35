/*
 * Lays out the two axes of a chart whose value axis runs horizontally and whose series names sit
 * on the vertical axis. InitAxes sizes the horizontal axis first, then fits the vertical axis into
 * the height that is left. It then shortens and shifts the horizontal axis so that label overhang
 * and the vertical axis stay inside m_Rectangle; the vertical axis stands on the zero tick.
 */
using System.Drawing;
using System.Collections;

namespace Dalrivex.Charting.Components
{
	internal class CHorizontalNumberView : CAxisView
	{
		public CHorizontalNumberView(CNonAxisView pOldView) : base(pOldView)
		{
		}

	

		#region Drawing

		public override ArrayList Series
		{
			get
			{
				return m_pVerticalAxis.LabelsStrings;
			}
			set
			{
				m_pVerticalAxis.Strings = value;
			}
		}


		#endregion

		#region Overrides

		protected override void InitAxes()
		{
			int nWidthCorrection;
			int nXCorrection;
			int nWidthOverhang;
			Size hAxisSize;
      
			// N minor units per major step need N - 1 ticks between major ticks, so 5 units give 4
			// ticks; fewer than 2 units give none.
			if (m_pProps.NumAxisMinorUnits < 2)
				m_pHorizontalAxis.MinorTicksCount = 0;
			else
				m_pHorizontalAxis.MinorTicksCount = (uint)(m_pProps.NumAxisMinorUnits - 1);
			m_pHorizontalAxis.LabelsStrings = NumAxisGenerateLabels();
			m_pHorizontalAxis.LabelsPosition = AxisLabelType.LabelsOnTicks;
			m_pHorizontalAxis.Length = (uint)m_Rectangle.Width;

			hAxisSize = m_pHorizontalAxis.ComponentSize();
			m_pVerticalAxis.LabelsPosition = AxisLabelType.LabelsBetweenTicks;
			m_pVerticalAxis.Length = (uint)(m_Rectangle.Height - hAxisSize.Height);
			Size vAxisSize = m_pVerticalAxis.ComponentSize();

			nWidthOverhang = hAxisSize.Width - m_Rectangle.Width;
			nWidthCorrection = vAxisSize.Width - (int) (m_pHorizontalAxis.MajorUnitLength * NumAxisGetZeroIndex() ) ;

			nWidthOverhang = (nWidthOverhang <= 0) ? 0 : nWidthOverhang;
			nWidthCorrection = (nWidthCorrection <= 0) ? 0 : nWidthCorrection;
			// Example: labels overhang by 20, the vertical axis is 50 wide and zero sits at index
			// 0. The axis then shrinks by 70, and the start moves right by max(10, 50) = 50.
			m_pHorizontalAxis.Length -= (uint)nWidthCorrection + (uint)nWidthOverhang;
			nXCorrection = nWidthOverhang / 2;
      
			nXCorrection = (nXCorrection > nWidthCorrection) ? nXCorrection : nWidthCorrection;
			m_pHorizontalAxis.BeginPoint = new Point(m_Rectangle.X + nXCorrection, 
				m_Rectangle.Bottom - hAxisSize.Height);
      
			Point pt = m_pHorizontalAxis.MajorTick((uint) NumAxisGetZeroIndex());
			pt.Y -= m_Rectangle.Height - hAxisSize.Height;
			m_pVerticalAxis.BeginPoint = pt;
		}

		#endregion


	}
}
