/*
 * Base for chart parts that write themselves into an SWF movie through a native builder pointer,
 * while keeping per-item animation counters in frames. InitAnimation turns start and end seconds
 * into frame counts using FrameRate. Each WriteSWFFrame call then moves one frame through the
 * current item, and CurrentRatio gives derived classes the progress within that item. IsWroteToSWF
 * reports true once every item counted by ItemsCount has been played. The protected shape helpers
 * forward to Module together with the shared builder.
 */
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	/// <summary>
	/// Base class for chart components written frame by frame to an SWF movie.
	/// </summary>
	abstract class CComponent
	{
		/// <summary>
		/// The builder pointer and depth are shared with the source component, so both write into
		/// the same movie. The animation counters start again from zero.
		/// </summary>
		public unsafe CComponent(CComponent comp)
		{
			this.m_pSWFBuilder = comp.m_pSWFBuilder;

			this.m_nDepth = comp.m_nDepth;
			this.m_nFrameRate = 0;
			this.m_nFirstFrame = 0;
			this.m_nItemFramesCount = 0;
			this.m_nCurrentItemFrame = 0;
			this.m_nCurrentItem = 0;
			this.m_nLastFrame = uint.MaxValue;
		}

		public unsafe CComponent(SWFBuilder* swfBuilder)
		{
			this.m_pSWFBuilder = swfBuilder;

			this.m_nDepth = 0;
			this.m_nFrameRate = 0;
			this.m_nFirstFrame = 0;
			this.m_nItemFramesCount = 0;
			this.m_nCurrentItemFrame = 0;
			this.m_nCurrentItem = 0;
			this.m_nLastFrame = uint.MaxValue;
		}

		public uint Depth
		{
			get{return m_nDepth;}
			set{m_nDepth = value;}
		}

		public uint FrameRate
		{
			get{return m_nFrameRate;}
			// Frame counts computed under the old rate would be wrong, so every counter is reset
			// here. Set FrameRate before InitAnimation; setting it afterwards clears the counts
			// InitAnimation produced.
			set
			{
				m_nFrameRate = value;
				m_nFirstFrame = 0;
				m_nItemFramesCount = 0;
				m_nCurrentItemFrame = 0;
				m_nCurrentItem = 0;
				m_nLastFrame = uint.MaxValue;
			}
		}

		public uint ItemFramesCount
		{
			get{return m_nItemFramesCount;}
			set{m_nItemFramesCount = value;}
		}

		public virtual uint ItemsCount()
		{
			return 1;
		}

		public virtual bool IsWroteToSWF()
		{
			return IsWroteToSWFEx();
		}

		public double CurrentRatio()
		{
			// With fewer than two frames per item there is nothing to interpolate, so the item is
			// shown complete. Otherwise frames 0 to count-1 map evenly onto 0 to 1; with 5 frames
			// the ratios are 0, 0.25, 0.5, 0.75 and 1.
			if (m_nItemFramesCount < 2)
			{
				m_nCurrentItemFrame = m_nItemFramesCount;
				return 1;
			}
			else return (double)m_nCurrentItemFrame / (double)(m_nItemFramesCount - 1);
		}

		public virtual void WriteSWFFrame(uint frameNumber)
		{
			// Once all items are done, further calls change nothing.
			if(m_nCurrentItem < ItemsCount())
			{
				// The int casts matter for counts of 0 or 1. Then the bound is -2 or -1, the test
				// fails at frame 0, and each call moves straight to the next item. With 5 frames,
				// frames 0 to 3 are incremented, and at frame 4 the frame resets to 0 and the item
				// advances, so each item takes 5 calls.
				if((int)m_nCurrentItemFrame <= (int)m_nItemFramesCount - 2)
				{
					m_nCurrentItemFrame ++;
				}
				else
				{
					m_nCurrentItemFrame = 0;
					m_nCurrentItem ++;
				}
			}
		}

		protected bool IsWroteToSWFEx()
		{
			return m_nCurrentItem >= ItemsCount();
		}
	
		/// <summary>
		/// Negative times clamp to 0 and an end before the start is raised to it. The span is split
		/// evenly over the items and truncated. For example, rate 12, begin 1, end 3 and 4 items
		/// give first frame 12 and (uint)(24 / 4) = 6 frames per item. InitAnimation(0, 0) gives 0
		/// frames per item, so each item completes in one WriteSWFFrame call.
		/// </summary>
		protected void InitAnimation(double begin, double end)
		{
			//check on valid values
			if (begin <= 0)
				begin = 0;
			if (end <= 0)
				end = 0;
			if (begin > end)
				end = begin;
				
			//init
			m_nFirstFrame = (uint)(m_nFrameRate * begin);
			m_nItemFramesCount = (uint)(m_nFrameRate * (end - begin) / this.ItemsCount());
			m_nCurrentItem = 0;
			m_nCurrentItemFrame = 0;
		}

		/// <summary>
		/// Plays the animation between its Start and End seconds; without animation the item shows in the first frame.
		/// </summary>
		protected void InitAnimation(AnimationSettings animation, bool isAnimated)
		{
			if (isAnimated)
				InitAnimation(animation.Start, animation.End);
			else
				InitAnimation(0, 0);
		}

		abstract public uint DepthLayers();

		abstract public void Initialize();

		abstract public Size ComponentSize();

		abstract public Rectangle ComponentRectangle();
		
		/// <summary>
		/// This and the following helpers pass m_pSWFBuilder with their arguments to the matching
		/// Module call and return its native pointer unchanged.
		/// </summary>
		protected unsafe FFillStyle* FillStyleCreateTag(Rectangle rect, AreaSettings areaSettings)
		{
			return Module.CreateFillStyleObj(m_pSWFBuilder, rect, areaSettings);
		}

		protected unsafe FDTDefineShape* ShapeCreateLineTag(
			Point point1, Point point2, LineProperties lineProperties)

		{
			return Module.CreateLine(m_pSWFBuilder, point1, point2, lineProperties);
		}
		
		protected unsafe FDTDefineShape* ShapeCreateRectangleTag(
			Rectangle rectangle, LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.ShapeCreateRectangleTag(m_pSWFBuilder, rectangle, lineProperties, areaSettings);
		}

		protected unsafe FDTDefineShape* ShapeCreateEllipseTag(
			Rectangle rectangle, LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.ShapeCreateEllipseTag(m_pSWFBuilder, rectangle, lineProperties, areaSettings);
		}

		protected unsafe FDTDefineShape* ShapeCreateCircleTag(Point center, 
			uint radius, LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.ShapeCreateCircleTag(
				m_pSWFBuilder, center, radius, lineProperties, areaSettings);
		}

		protected unsafe FDTDefineShape* ShapeCreatePieTag(
			Point center, uint radius, double startAngle, double sweepAngle, 
			LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.ShapeCreatePieTag(
				m_pSWFBuilder, center, radius, startAngle, sweepAngle, 
				lineProperties, areaSettings);
		}

		/// <summary>
		/// The morph helpers take a start shape and an end shape, passing isAppearing through
		/// untouched.
		/// </summary>
		protected unsafe FMorphFillStyle* MorphFillStyleCreateTag(
			bool isAppearing, Rectangle rect1, Rectangle rect2, AreaSettings areaSettings)
		{
			return Module.MorphFillStyleCreateTag(	m_pSWFBuilder, isAppearing, rect1, rect2, areaSettings);
		}

		protected unsafe FDTDefineMorphShape* MorphShapeCreateLineTag(
			bool isAppearing, 
			Point point11, Point point12,
			Point point21, Point point22,
			LineProperties lineProperties)
		{
			return Module.MorphShapeCreateLineTag(
				m_pSWFBuilder, isAppearing, point11, point12, point21, point22,  lineProperties);
		}
		
		protected unsafe FDTDefineMorphShape* MorphShapeCreateRectangleTag(
			bool isAppearing,
			Rectangle rectangle1, Rectangle rectangle2, 
			LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.MorphShapeCreateRectangleTag(
				m_pSWFBuilder, isAppearing, rectangle1, rectangle2, lineProperties, areaSettings);
		}

		protected unsafe FDTDefineMorphShape* MorphShapeCreateEllipseTag(
			bool isAppearing, 
			Rectangle rectangle1, Rectangle rectangle2, 
			LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.MorphShapeCreateEllipseTag(
				m_pSWFBuilder, isAppearing, rectangle1, rectangle2, lineProperties, areaSettings);
		}

		protected unsafe FDTDefineMorphShape* MorphShapeCreateCircleTag(
			bool isAppearing, 
			Point center1, uint radius1, Point center2, uint radius2, 
			LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.MorphShapeCreateCircleTag(
				m_pSWFBuilder, isAppearing, center1, radius1, center2, radius2, lineProperties, areaSettings);
		}

		protected unsafe FDTDefineMorphShape* MorphShapeCreatePieTag(
			bool isAppearing, 
			Point center1, uint radius1, Point center2, uint radius2, 
			double startAngle, double sweepAngle, 
			LineProperties lineProperties, AreaSettings areaSettings)
		{
			return Module.MorphShapeCreatePieTag(
				m_pSWFBuilder, isAppearing, center1, radius1, center2, radius2, startAngle, sweepAngle, 
				lineProperties, areaSettings);
		}

		protected uint m_nDepth;

		unsafe protected SWFBuilder *m_pSWFBuilder;

		protected uint m_nFrameRate;
		protected uint m_nFirstFrame;
		protected uint m_nItemFramesCount;
		protected uint m_nCurrentItemFrame;
		protected uint m_nCurrentItem;
		protected uint m_nLastFrame;
	}
}
