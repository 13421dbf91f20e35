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
			int nHeightCorrection;
			int nHeightCorrection2;
			Size hAxisSize;
      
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

			nHeightCorrection2 = hAxisSize.Width - m_Rectangle.Width;
			nWidthCorrection = vAxisSize.Width - (int) (m_pHorizontalAxis.MajorUnitLength * NumAxisGetZeroIndex() ) ;

			nHeightCorrection2 = (nHeightCorrection2 <= 0) ? 0 : nHeightCorrection2;
			nWidthCorrection = (nWidthCorrection <= 0) ? 0 : nWidthCorrection;
			m_pHorizontalAxis.Length -= (uint)nWidthCorrection + (uint)nHeightCorrection2;
			nHeightCorrection = nHeightCorrection2 / 2;
      
			nHeightCorrection = (nHeightCorrection > nWidthCorrection) ? nHeightCorrection : nWidthCorrection;
			m_pHorizontalAxis.BeginPoint = new Point(m_Rectangle.X + nHeightCorrection, 
				m_Rectangle.Bottom - hAxisSize.Height);
      
			Point pt = m_pHorizontalAxis.MajorTick((uint) NumAxisGetZeroIndex());
			pt.Y -= m_Rectangle.Height - hAxisSize.Height;
			m_pVerticalAxis.BeginPoint = pt;
		}

		#endregion


	}
}
