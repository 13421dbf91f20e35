using System;
using System.Drawing;

namespace Dalrivex.Charting.Components
{
	///<summary>
	///Forms a program interface for work with any axis view.
	///</summary>
	internal abstract class CAxisView : CNonAxisView
	{			
		protected CAxisView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		protected abstract override void		InitAxes();

		///<summary>
		///Sets the minimum, maximum and major unit of the value axis and returns its labels.
		///</summary>
		///<returns>Labels of the value axis.</returns>
		protected System.Collections.ArrayList NumAxisGenerateLabels()
		{
			System.Collections.ArrayList labels = new System.Collections.ArrayList();
			double min = 0, max = 0, step = m_pProps.NumAxisMajorUnits;

			foreach (double value in m_pData)
			{
				min = Math.Min(min, value);
				max = Math.Max(max, value);
			}
			if (step == 0)
			{
				// A round step of 1, 2 or 5 times a power of ten giving at most 5 steps
				double raw = (max > min ? max - min : 1) / 5;
				// Example: range 0..37 gives raw 7.4 and a power of 1. Since 7.4 > 5 the step is
				// 10, and the labels are 0 to 40.
				step = Math.Pow(10, Math.Floor(Math.Log10(raw)));
				step *= (raw > 5 * step) ? 10 : (raw > 2 * step) ? 5 : (raw > step) ? 2 : 1;
			}
			m_fNumAxisMajorUnits = step;
			// The ends are rounded outward to whole steps. Round absorbs floating error in the
			// step count.
			m_fNumAxisMinValue = Math.Floor(min / step) * step;
			m_fNumAxisMaxValue = Math.Ceiling(max / step) * step;
			int count = (int)Math.Round((m_fNumAxisMaxValue - m_fNumAxisMinValue) / step);
			for (int i = 0; i <= count; i++)
			{
				labels.Add(DoubleToFormattedString(m_fNumAxisMinValue + i * step));
			}
			return labels;
		}

		///<summary>
		///Initializes the view, then its grids, and gives the axes and grids their depths
		///below the labels and items of the view, and the frame rate.
		///</summary>
		public override void Initialize()
		{
			base.Initialize();
			InitGrids();
			// Starting from the view depth, skip the label layers and one layer per data value.
			// Below those come the horizontal axis, the vertical axis, the vertical grid and the
			// horizontal grid, each below the one before by its own layer count.
			uint depth = m_nDepth - m_pLabels.DepthLayers() - (uint)m_pData.Length;
			m_pHorizontalAxis.Depth = depth;
			depth -= m_pHorizontalAxis.DepthLayers();
			m_pVerticalAxis.Depth = depth;
			depth -= m_pVerticalAxis.DepthLayers();
			m_pVerticalGrid.Depth = depth;
			m_pHorizontalGrid.Depth = depth - m_pVerticalGrid.DepthLayers();
			m_pHorizontalAxis.FrameRate = m_pVerticalAxis.FrameRate = m_nFrameRate;
			m_pVerticalGrid.FrameRate = m_pHorizontalGrid.FrameRate = m_nFrameRate;
		}

		public override bool IsWroteToSWF()
		{
			return base.IsWroteToSWF() && m_pHorizontalAxis.IsWroteToSWF() && m_pVerticalAxis.IsWroteToSWF() && m_pVerticalGrid.IsWroteToSWF() && m_pHorizontalGrid.IsWroteToSWF();
		}


		///<summary>
		///Returns number of depth layers. It is calculated as sum of
		///depth layers numbers of element axes.
		///</summary>
		///<returns>Number of depth layers used by view.</returns>
		public override uint DepthLayers()
		{
			return (m_pHorizontalAxis.DepthLayers() + m_pVerticalAxis.DepthLayers() + m_pHorizontalGrid.DepthLayers() + m_pVerticalGrid.DepthLayers() + base.DepthLayers());
		}

		///<summary>
		///Displays a new frame of animation with given sequence number.
		///</summary>
		///<param name="frameNumber">Sequence number of frame.</param>
		public override void WriteSWFFrame(uint frameNumber)
		{
			// A repeated call for the same frame only advances the base. m_nLastFrame starts at
			// uint.MaxValue, so the first call always passes. Frame 0 re-initializes everything.
			if (frameNumber == m_nLastFrame)
			{
				base.WriteSWFFrame(frameNumber);
				return;
			}
			m_nLastFrame = frameNumber;
			if (frameNumber == 0)
			{
				Initialize();			  
			}
			if (!m_pLabels.IsWroteToSWF())
			{
				m_pLabels.WriteSWFFrame(frameNumber);
			}
			if (!m_pVerticalAxis.IsWroteToSWF())
			{
				m_pVerticalAxis.WriteSWFFrame(frameNumber);
			}
			if (!m_pHorizontalAxis.IsWroteToSWF())
			{	
				m_pHorizontalAxis.WriteSWFFrame(frameNumber);
			}
			if (!m_pVerticalGrid.IsWroteToSWF())
			{
				m_pVerticalGrid.WriteSWFFrame(frameNumber);
			}
			if (!m_pHorizontalGrid.IsWroteToSWF())
			{
				m_pHorizontalGrid.WriteSWFFrame(frameNumber);
			}
		}

		///<summary>
		///Initializes programm interface CGrid.
		///</summary>
		protected void		InitGrids()
		{
			Point vAxisBegin, 
				hAxisFirstTick,
				hAxisBegin,
				vAxisFirstTick;

			// Horizontal grid lines span the horizontal axis at the vertical axis' ticks; vertical
			// grid lines do the mirror.
			vAxisFirstTick = m_pVerticalAxis.Tick(0);								
			hAxisBegin = m_pHorizontalAxis.BeginPoint;
			m_pHorizontalGrid.FirstLinePoint = new Point(hAxisBegin.X, vAxisFirstTick.Y);
			m_pHorizontalGrid.Length = m_pHorizontalAxis.Length;
			m_pHorizontalGrid.MajorLinesCount = m_pVerticalAxis.MajorTicksCount;
			m_pHorizontalGrid.MajorLinesStep = m_pVerticalAxis.MajorUnitLength;
			m_pHorizontalGrid.MinorLinesCount = m_pVerticalAxis.MinorTicksCount;

			vAxisBegin = m_pVerticalAxis.BeginPoint;
			hAxisFirstTick = m_pHorizontalAxis.Tick(0);					
			m_pVerticalGrid.FirstLinePoint = new Point(hAxisFirstTick.X, vAxisBegin.Y);
			m_pVerticalGrid.Length = m_pVerticalAxis.Length;
			m_pVerticalGrid.MajorLinesCount = m_pHorizontalAxis.MajorTicksCount;
			m_pVerticalGrid.MajorLinesStep = m_pHorizontalAxis.MajorUnitLength;
			m_pVerticalGrid.MinorLinesCount = m_pHorizontalAxis.MinorTicksCount;
		}			  
		
		///<summary>
		///Returns index of ticks to be treated as points where lines of horizontal axis
		///and vertical axis cross.
		///</summary>
		///<returns>Index of ticks to be treated as points where lines of horizontal axis
		///and vertical axis cross.</returns>
		protected int	NumAxisGetZeroIndex()
		{
				// Counts the major steps from the minimum up to zero; the minimum is never above
				// 0. Example: min -20, step 10: index 2.
				return (int)(Math.Abs(m_fNumAxisMinValue)/m_fNumAxisMajorUnits);
		}
		
	}
}
