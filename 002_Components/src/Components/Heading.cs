/*
 * Draws a single text heading as a component. Initialize works out the heading's text position
 * from its font and anchor point. WriteSWFFrame writes the text tag at the first frame and, for
 * the appear animations, raises its alpha on later frames. A disabled heading, or one whose font
 * has zero height, reports itself as already written, so nothing is emitted for it.
 */
using System;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CHeading : CTextComponent
	{
		protected Point m_Point = new Point();
		protected Point m_HeadingPoint = new Point();
		protected HeadingProperties m_pProps;
		public unsafe CHeading(SWFBuilder* swfBuilder) : base(swfBuilder)
		{
			m_pProps = new HeadingProperties();
		}
		public HeadingProperties Properties
		{
			get { return m_pProps;}
		}

		public Point Point 
		{
			get { return m_Point;}
			set 
			{
				m_Point = value;
			}
		}
		#region Overriden methods
		public override void Initialize()
		{
			InitAnimation(m_pProps.Animation, m_pProps.Animation.Type != LabelsAnimation.NoAnimation);
			m_HeadingPoint = StringPoint(m_pProps.Text, m_pProps.Font, m_Point,0);
		}
		public override bool IsWroteToSWF()
		{
			if (m_pProps.Enabled && m_pProps.Font.Height != 0)
				return base.IsWroteToSWF();

			return true;
		}

		public override uint DepthLayers()
		{
			return 1;
		}
		public override Size ComponentSize()
		{
			Rectangle r = ComponentRectangle();
			return r.Size;
		}

		/// <summary>
		/// Calls Initialize first, so measuring the heading also refreshes m_HeadingPoint.
		/// </summary>
		public override Rectangle ComponentRectangle()
		{
			if (!m_pProps.Enabled)
				return Rectangle.Empty;

			Initialize();
			Rectangle Rect = StringRectangle(m_pProps.Text, 
				m_pProps.Font,
				m_Point,
				0);
			
			return Rect;
		}

		public override void WriteSWFFrame(uint frameNumber)
		{
			if (IsWroteToSWF())
				return;
			// Frame 0 always initialises, even when the heading's first frame comes later.
			if (frameNumber == 0)
				Initialize();
			if (frameNumber >= m_nFirstFrame && !IsWroteToSWFEx())
			{
				// With no item frames there is nothing to animate, so the heading is written in
				// one step.
				if (m_nItemFramesCount == 0)
					Animation0(frameNumber);
				else
					switch (m_pProps.Animation.Type)
					{
						case LabelsAnimation.Appear:
						case LabelsAnimation.AppearForward:
						case LabelsAnimation.AppearBackward:
							Animation1(frameNumber);
							break;
						default:
							Animation0(frameNumber);
							break;
					}
				base.WriteSWFFrame(frameNumber);
			}
		}
		#endregion

		#region Private SWF methods
		//Animation 0
		// 
		//   Write heading without any animation
		//    
		protected unsafe void Animation0(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
			{
				WriteTextTag();
				Module.SetPlacedObjectAlpha(m_pSWFBuilder,(int)m_nDepth,254);
				// The current item is advanced straight to the item count.
				m_nCurrentItem = ItemsCount();
			}
		}

		//Animation 1
		// 
		//   Simple fade in
		//   
		protected unsafe void Animation1(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
				WriteTextTag();
			if (frameNumber >= m_nFirstFrame && !IsWroteToSWFEx())
			{
				// Alpha follows the animation ratio from 0 to 254; a ratio of 0.5 gives 127.
				Module.SetPlacedObjectAlpha(m_pSWFBuilder, (int)m_nDepth,
					(int)(CurrentRatio()*254d));
			}
		}
		//End of SWF methods
		#endregion
	}
}
