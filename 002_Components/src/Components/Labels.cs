/*
 * Positions and draws a set of text labels, one per string, each at a matching anchor point
 * supplied by the owner. When strings and points differ in number, only the smaller count is used.
 * Initialize picks a rotation angle, either automatically or from the properties, and caches each
 * label's position. WriteSWFFrame writes all text tags at the first frame and then fades them in
 * together, one by one forwards, or one by one backwards, with label i at depth m_nDepth - i.
 */
using System;
using System.Collections;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CLabels : CTextComponent 
	{
		protected ArrayList m_pStrings = new ArrayList();
		protected ArrayList m_pPoints = new ArrayList();
		protected LabelProperties m_pProps;
		/// <summary>
		/// Rotation in degrees used when measuring and placing labels; automatic mode yields only 0
		/// or negative multiples of 5.
		/// </summary>
		protected int m_nDegRotation = 0;
		/// <summary>
		/// Positions computed by Initialize for each label, in string order.
		/// </summary>
		protected ArrayList m_pStringsPoints = new ArrayList();
		public unsafe CLabels() : base((SWFBuilder*)null)
		{
		}
		public CLabels(CComponent parent, LabelProperties props) : base(parent)
		{
			m_pProps = props;
		}

		public LabelProperties Properties
		{
			get { return m_pProps;}
		}
		public ArrayList Strings 
		{
			get { return m_pStrings;}
			// Replaces the contents of the same list in place, keeping only string items; nulls
			// and other types are dropped.
			set 
			{
				m_pStrings.Clear();
				for(int i=0; i < value.Count; i++)
				{
					string String = value[i] as string;
					if (String != null)
						m_pStrings.Add(String);
				}
			}
		}
		public ArrayList Points 
		{
			get { return m_pPoints;}
		}

		public Size StringSize(int index)
		{
			if(index >=0 && index <= m_pStrings.Count-1)
				return StringSize(m_pStrings[index] as string,m_pProps, m_nDegRotation);
			return Size.Empty;
		}
		#region Overriden methods
		public override void Initialize()
		{
			int count;
			int i;
			Rectangle currentString, nextString, intersect;
			int maxOverlapWidth;
			int maxOverlapIndex = 0;

			if (m_pStrings.Count < m_pPoints.Count)
				count = m_pStrings.Count;
			else
				count = m_pPoints.Count;

			m_pStringsPoints.Clear();

			// With no labels to draw the cached points stay empty, and the animation and rotation
			// are left untouched.
			if (count == 0)
				return;
			InitAnimation(m_pProps.Animation, m_pProps.Animation.Type != LabelsAnimation.NoAnimation);
			switch (m_pProps.RotationMode)
			{
				// Finds the neighbouring pair whose rectangles overlap widest at 0 degrees, then
				// tilts in 5-degree steps until that pair no longer overlaps or -90 is reached. If
				// the overlap clears at -15, the rotation stays at -15. A single label, or labels
				// with no overlap, keep 0.
				case LabelsRotationMode.Automatic :
					m_nDegRotation = 0;
					Rectangle firstString = StringRectangle(0);
					Rectangle currString;
					maxOverlapWidth = 0;
					intersect = firstString;
					for(i = 1; i < count; i++)
					{
						currString = StringRectangle(i);
						nextString = currString;
						currString = Rectangle.Intersect(intersect,nextString);
						if (currString.Width > maxOverlapWidth)
						{
							maxOverlapIndex = i-1;
							maxOverlapWidth = currString.Width;
						}
						intersect = nextString;

					}

					if (maxOverlapWidth == 0)
						break;

					while (m_nDegRotation> - 90)
					{
						m_nDegRotation-=5;
						// Both rectangles are measured again after each step, at the new angle.
						nextString = StringRectangle(maxOverlapIndex+1);
						currentString = StringRectangle(maxOverlapIndex);
						intersect = Rectangle.Intersect(currentString, nextString);
						if (intersect.Width == 0)
							break;
					}

					break;
				case LabelsRotationMode.Manual :
					// Any other mode leaves m_nDegRotation at its previous value.
					m_nDegRotation = m_pProps.RotationAngle;
					break;
			}

			for(i = 0; i < count; i++)
			{
				Point point = StringPoint(i);
				m_pStringsPoints.Add(point);
			}
		}

		public override bool IsWroteToSWF()
		{
			if (m_pProps.Enabled && m_pProps.Font.Height != 0)
				return base.IsWroteToSWF();

			return true;
		}

		public override uint DepthLayers()
		{
			return (uint)m_pStrings.Count;
		}
		public override Size ComponentSize()
		{
			Rectangle r = ComponentRectangle();
			return r.Size;
		}

		/// <summary>
		/// Returns the bounding box of all label rectangles, built from the minimum top-left and
		/// maximum bottom-right corners. It calls Initialize first, and with no labels it yields a
		/// zero-size rectangle at the origin.
		/// </summary>
		public override Rectangle ComponentRectangle()
		{
			Rectangle rr = Rectangle.Empty;
			if (!m_pProps.Enabled)
				return rr;

			Initialize();
			int count;

			if (m_pStrings.Count < m_pPoints.Count)
				count = m_pStrings.Count;
			else
				count = m_pPoints.Count;

			Point topPoint = new Point();
			Point bottomPoint = new Point();
			for (int i = 0; i < count; i++)
			{
				Rectangle r = StringRectangle (i);
				rr = r;
				if (i == 0)
				{
					topPoint = rr.Location;
					bottomPoint = new Point(rr.Right, rr.Bottom);
				}
				else
				{
					if (rr.Left < topPoint.X)
						topPoint.X = rr.Left;
					if (rr.Right > bottomPoint.X)
						bottomPoint.X = rr.Right;
					if (rr.Top < topPoint.Y)
						topPoint.Y = rr.Top;
					if (rr.Bottom > bottomPoint.Y)
						bottomPoint.Y = rr.Bottom;
				}
			}

			Rectangle Rect = new Rectangle(topPoint.X, topPoint.Y, bottomPoint.X- topPoint.X,bottomPoint.Y - topPoint.Y);
			return Rect;
		}

		/// <summary>
		/// Animating forwards or backwards treats each label as one item; any other mode animates
		/// all labels as a single item.
		/// </summary>
		public override uint ItemsCount()
		{
			switch (m_pProps.Animation.Type)
			{
				case LabelsAnimation.AppearForward:
				case LabelsAnimation.AppearBackward:
				{
					int count;
					if (m_pStrings.Count < m_pPoints.Count)
						count = m_pStrings.Count;
					else
						count = m_pPoints.Count;
				return (uint)count;
				}
				default:
					return 1;
			}
		}

		public override void WriteSWFFrame(uint frameNumber)
		{
			if (IsWroteToSWF())
				return;
			if (frameNumber == 0)
				Initialize();
			if (frameNumber >= m_nFirstFrame && !IsWroteToSWFEx())
			{
				if (m_nItemFramesCount == 0)
					Animation0(frameNumber);
				else
					switch (m_pProps.Animation.Type)
					{
						case LabelsAnimation.Appear:
							Animation1(frameNumber);
							break;
						case LabelsAnimation.AppearForward:
							Animation2(frameNumber);
							break;
						case LabelsAnimation.AppearBackward:
							Animation3(frameNumber);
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
		//   Write labels without any animation
		//    
		protected unsafe void Animation0(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
			{
				WriteTextTags();
				int Count;
				if (m_pStrings.Count < m_pPoints.Count)
					Count = m_pStrings.Count;
				else
					Count = m_pPoints.Count;
				for(int i = 0; i < Count; i++)
				{
					// Label i sits at depth m_nDepth - i, matching the one layer per string
					// reported by DepthLayers.
					Module.SetPlacedObjectAlpha(m_pSWFBuilder,(int)m_nDepth-i,254);
				}
				m_nCurrentItem = ItemsCount();
			}
		}

		//Animation 1
		// 
		//   Fade in all labels
		//   
		protected unsafe void Animation1(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
				WriteTextTags();
			if (frameNumber >= m_nFirstFrame && !IsWroteToSWFEx())
			{
				int Count;
				if (m_pStrings.Count < m_pPoints.Count)
					Count= m_pStrings.Count;
				else
					Count = m_pPoints.Count;
	
				for(int i=0; i < Count; i++)
				{
					Module.SetPlacedObjectAlpha(m_pSWFBuilder,(int)m_nDepth-i, 
						(int)(CurrentRatio()*254d));
				}
			}
		}
		//Animation 2
		// 
		//   Appear Forward
		//      
		protected unsafe void Animation2(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
				WriteTextTags();
			if (frameNumber >= m_nFirstFrame && !IsWroteToSWFEx())
			{
				// Forward order: the current item index picks the label, so item 0 is the label at
				// m_nDepth.
				Module.SetPlacedObjectAlpha(m_pSWFBuilder, (int)(m_nDepth-m_nCurrentItem),
					(int)(CurrentRatio()*254d));
			}
		}

		//Animation 3
		// 
		//   Appear Backward
		//        
		protected unsafe void Animation3(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
				WriteTextTags();
			if (frameNumber >= m_nFirstFrame && !IsWroteToSWFEx())
			{
				// Backward order maps item k to label count-1-k; with 4 labels, item 0 sets depth
				// m_nDepth - 3, which is the last label.
				Module.SetPlacedObjectAlpha(m_pSWFBuilder,
					(int)(1-ItemsCount()+m_nCurrentItem+m_nDepth),
					(int)(CurrentRatio()*254d));
			}
		}
		//End of SWF methods
		#endregion
	}
}
