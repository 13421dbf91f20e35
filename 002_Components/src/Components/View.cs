/*
 * Holds a chart view's value matrix together with its labels, two axes and two grids, all built
 * from one ViewProperties object. Initialize runs InitData, then InitAxes, then label setup and
 * InitLabels, then animation; subclasses fill in the three Init hooks. InitDataSum and
 * InitDataNormSum rewrite each row of the matrix in place as running totals, the second as
 * percentages of the row.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Dalrivex.Charting.Components;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal class CNonAxisView : CComponent
	{ 
		protected double[,] m_pData;
		protected ViewProperties m_pProps;
		protected CLabels m_pLabels;
		protected Rectangle m_Rectangle;
		protected CVerticalAxis m_pVerticalAxis; 
		protected CHorizontalAxis m_pHorizontalAxis;
		protected CVerticalGrid m_pVerticalGrid;
		protected CHorizontalGrid m_pHorizontalGrid;
		protected double m_fNumAxisMinValue;
		protected double m_fNumAxisMaxValue;
		protected double m_fNumAxisMajorUnits;
		public unsafe CNonAxisView(SWFBuilder* swfBuilder) : base(swfBuilder)
		{
			m_pProps = new ViewProperties();
			m_pData = new double[0, 0];
			m_pLabels = new CLabels(this, m_pProps.Labels);
			m_pVerticalAxis = new CVerticalAxis(this, m_pProps.VerticalAxis);
			m_pHorizontalAxis = new CHorizontalAxis(this, m_pProps.HorizontalAxis);
			m_pVerticalGrid = new CVerticalGrid(this, m_pProps.VerticalGrid);
			m_pHorizontalGrid = new CHorizontalGrid(this, m_pProps.HorizontalGrid);
		}
		/// <summary>
		/// The copy shares the old view's properties, data array, labels, axes and grids rather
		/// than duplicating them.
		/// </summary>
		public CNonAxisView(CNonAxisView pOldView) : base(pOldView)
		{
			m_pProps = pOldView.m_pProps;
			m_pData = pOldView.m_pData;
			m_Rectangle = pOldView.m_Rectangle;
			m_pLabels = pOldView.m_pLabels;
			m_pVerticalAxis = pOldView.m_pVerticalAxis;
			m_pHorizontalAxis = pOldView.m_pHorizontalAxis;
			m_pVerticalGrid = pOldView.m_pVerticalGrid;
			m_pHorizontalGrid = pOldView.m_pHorizontalGrid;
		}
		public ViewProperties Properties
		{
			get
			{
				return m_pProps;
			}
		}
		public virtual System.Collections.ArrayList Series
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		public double[,] Data
		{ 
			get
			{
				return m_pData; 
			}
			set
			{ 
				// A copy is stored because InitDataSum and InitDataNormSum overwrite m_pData in
				// place, so the caller's array stays untouched. A null value throws.
				m_pData = value.Clone() as Double[,];
			}
		}
		public Rectangle ViewRectangle
		{
			get
			{
				return m_Rectangle;
			}
			set
			{ 
				m_Rectangle = value;
			}
		}
		public override uint DepthLayers()
		{ 
			// Reserves one layer per data cell plus the labels' layers, so a 3 by 4 matrix
			// reserves 12 plus the labels.
			return ((uint)(m_pData.GetLength( 1 )*m_pData.GetLength( 0 )) + m_pLabels.DepthLayers());
		}
		public override Size ComponentSize()
		{		
			Size size = m_Rectangle.Size;
			return size;
		}
		public override Rectangle ComponentRectangle()
		{ 
			return m_Rectangle; 
		}
		public override bool IsWroteToSWF()
		{
			return IsWroteToSWFEx() && m_pLabels.IsWroteToSWF();
		}
		public override void Initialize()
		{
			// InitData runs first, so the axis and label hooks that follow see the transformed
			// data. Labels get frame rate and depth before InitLabels.
			InitData();
			InitAxes();
			m_pLabels.FrameRate = m_nFrameRate;
			m_pLabels.Depth = m_nDepth;
			InitLabels();
			InitAnimation( m_pProps.Animation, m_pProps.Animation.Type != ViewAnimation.NoAnimation );
		}
		/// <summary>
		/// The views call this before and after drawing their own frame: the first call of a frame
		/// writes the sub-components, a second call of the same frame steps the view's own items.
		/// </summary>
		public override void WriteSWFFrame( uint frameNumber )
		{ 	
			// A repeated call for the same frame only runs base.WriteSWFFrame. The first call
			// records the frame, initializes on frame 0 and writes the labels, without calling the
			// base.
			if( frameNumber == m_nLastFrame )
			{
				base.WriteSWFFrame( frameNumber );
				return;
			}
			m_nLastFrame = frameNumber;
			if( frameNumber == 0 )
			{
				Initialize();
			}
			if( !m_pLabels.IsWroteToSWF() )
			{
				m_pLabels.WriteSWFFrame( frameNumber );
			}
		}
		protected string DoubleToFormattedString( double value )
		{
			// DecimalFormat is used as a .NET numeric format string.
			return value.ToString( m_pProps.DecimalFormat );
		}
		protected virtual void InitAxes()
		{}
		protected virtual void InitLabels()
		{}
		protected virtual void InitData()
		{}
		protected void InitDataSum()
		{
			int countI, countJ;
			double negativeSum, positiveSum;
			countI = m_pData.GetLength( 0 );
			countJ = m_pData.GetLength( 1 );
			// Within each row, positive and negative values get separate running sums across
			// columns, with zero counted as positive: [2, -1, 3, -4] becomes [2, -1, 5, -5].
			for( int i = 0; i < countI; i++ )
			{
				positiveSum = 0;
				negativeSum = 0;
				for( int j = 0; j < countJ; j++ )
				{
					if( m_pData[ i, j ] >= 0 )
					{
						positiveSum += m_pData[ i, j ];
						m_pData[ i, j ] = positiveSum;
					}
					else
					{
						negativeSum += m_pData[ i, j ];
						m_pData[ i, j ] = negativeSum;
					}
				}
			}

		}
		protected void InitDataNormSum()
		{ 
			int countI, countJ;
			double runningSum;
			int j;
			double abSum;
			int i;
			double negativeSum;
			countI = m_pData.GetLength( 0 );
			countJ = m_pData.GetLength( 1 );
			for( i = 0; i < countI; i++ )
			{
				negativeSum = 0;
				abSum = 0;
				for( j = 0; j < countJ; j++ )
				{
					if( m_pData[ i, j ] >= 0 )
					{
						abSum += m_pData[ i, j ];
						runningSum = abSum;
					}
					else
					{
						negativeSum += m_pData[ i, j ];
						runningSum = negativeSum;
					}
					m_pData[ i, j ] = runningSum;
				}
				// The row total is the positive sum plus the absolute negative sum. An all-zero
				// row is left unchanged, which also avoids dividing by zero.
				abSum += Math.Abs( negativeSum );
				if( abSum == 0 )
				{
					continue;
				}
				for( j = 0; j < countJ; j++ )
				{
					// Converts to percent of the row total, truncated to two decimals: [2, -1, 5,
					// -5] over 10 gives [20, -10, 50, -50], and 1 over 3 gives 33.33.
					m_pData[ i, j ] = ( (int)( m_pData[ i, j ] / abSum * 10000 ) ) * 0.01;
				}
			}
		}
	}
}
