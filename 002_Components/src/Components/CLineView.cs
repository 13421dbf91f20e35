using System;
using System.Collections;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	/// <summary>
	/// Represents axis view with category axis horizontal and value axis vertical.
	/// </summary>
	internal partial class CLineView : CVerticalNumberView
	{
		public CLineView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Members

		#endregion

		#region Implementation

		/// <summary>
		/// Sequential appear and grow use one item per series. LineDrawTogether uses one per
		/// segment, LineDrawSequential one per segment per series. Example: 5 points and 3 series
		/// give 4 and 12.
		/// </summary>
		public override uint ItemsCount()
		{
			switch (m_pProps.Animation.Type)
			{
				case ViewAnimation.AppearSequential: 
				case ViewAnimation.GrowSequential: 
					return (uint) m_pData.GetLength(1);
        
				case ViewAnimation.LineDrawTogether: 
					return (uint) (m_pData.GetLength(0) - 1);
        
				case ViewAnimation.LineDrawSequential: 
					return (uint) ((m_pData.GetLength(0) - 1) * m_pData.GetLength(1));
			}
			return 1;
		}


		#endregion

		#region Overrides

		/// <summary>
		/// One label per point of each enabled series. Each is moved one label height off its
		/// point: up for values of 0 or more, down for negatives.
		/// </summary>
		protected override void InitLabels()
		{
			m_pLabels.Strings.Clear();
			m_pLabels.Points.Clear();
			for (int j = 0; j < m_pData.GetLength(1); ++j)
			{
				if (m_pProps.ViewItems[j].Enabled)
				{
					ArrayList points = GetLinePoints(j);
					for (int i = 0; i < points.Count; ++i)
					{
						m_pLabels.Strings.Add(DoubleToFormattedString(m_pData[i, j]));
						Point pt = (Point)points[i];
						pt.Y -= m_pLabels.StringSize(m_pLabels.Strings.Count - 1).Height * ((m_pData[i, j] < 0) ? -1 : 1);
						m_pLabels.Points.Add(pt);
					}
				}
			}
			m_pLabels.xAlign = LabelAlignX.LabelXCenter;
			m_pLabels.yAlign = LabelAlignY.LabelYCenter;
		}

		#endregion

		#region Private Helpers

		/// <summary>
		/// Points sit mid-category, half a gap right of Tick(0). Y is Tick(0).Y less the value
		/// times pixels per value unit. Example: vertical major 100 over a step of 20 is 5 per
		/// unit, so a value of 8 is 40 up.
		/// </summary>
		protected ArrayList GetLinePoints(int nCategory)
		{
			int nX, nY, i;
			ArrayList list = new ArrayList();

			if (nCategory >= 0 && nCategory <= m_pData.GetLength(1))
			{
				Point pt2;
				int nCount;
				int nMajorUnitLength;
				double fAxisMajorUnitLength;
				Point pt = m_pHorizontalAxis.Tick(0);
				nX = pt.X;
				pt = m_pHorizontalAxis.Tick(0);
				nY = pt.Y;
				nCount = m_pData.GetLength(0);
				nMajorUnitLength = (int)m_pHorizontalAxis.MajorUnitLength;
				fAxisMajorUnitLength = (m_pVerticalAxis.MajorUnitLength / m_fNumAxisMajorUnits);
				nX += nMajorUnitLength / 2;
				for (i = 0; i < nCount; ++i)
				{
					pt2 = new Point(nX, nY - (int)(m_pData[i, nCategory] * fAxisMajorUnitLength));
					list.Add(pt2);
					nX += nMajorUnitLength;
				}
				return list;
			}
			return list;
		}

		/// <summary>
		/// Places every series once at the first frame, then marks the animation done by setting
		/// m_nCurrentItem to ItemsCount.
		/// </summary>
		protected unsafe void Animation0(uint frameNumber)
		{
			if (frameNumber == m_nFirstFrame)
			{
				int i;
				int nCount;

				nCount = m_pData.GetLength(1);
				for (i = 0; i < nCount; ++i)
				{
					WriteTag(false, i, GetLinePoints(i));
					Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - i - (int)m_pLabels.DepthLayers(), (int)(CurrentRatio() * 65535));
				}
				m_nCurrentItem = ItemsCount();
			}
		}

		/// <summary>
		/// All series are written at the first frame; each frame then moves every depth to the
		/// common ratio.
		/// </summary>
		protected unsafe void Animation1(uint frameNumber)
		{
			int i, nCount;

			nCount = m_pData.GetLength(1);
			if (frameNumber == m_nFirstFrame)
			{
				for (i = 0; i < nCount; ++i)
					WriteTag(true, i, GetLinePoints(i) );
			}

			for (i = 0; i < nCount; ++i)
				Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - i - (int)m_pLabels.DepthLayers(), (int)(CurrentRatio() * 65535) );

		}

		/// <summary>
		/// Series go in reverse: item 0 is the last series. The depth equals m_nDepth - labels -
		/// (nCount-1-item), the depth WriteTag used for that series.
		/// </summary>
		protected unsafe void Animation2(uint frameNumber)
		{
			int nCount = m_pData.GetLength(1);
			if (m_nCurrentItemFrame == 0)
			{
				WriteTag(true, nCount - 1 - (int) m_nCurrentItem, GetLinePoints(nCount - 1 - (int) m_nCurrentItem));
			}
			Module.PlaceObject(m_pSWFBuilder, 1 - nCount - (int)m_pLabels.DepthLayers() + (int)m_nDepth + (int)m_nCurrentItem, 
				(int) (CurrentRatio() * 65535) );
		}

		/// <summary>
		/// Every series grows together from a flat line one unit below Tick(0), with the same x
		/// positions as GetLinePoints.
		/// </summary>
		protected unsafe void Animation3(uint frameNumber)
		{
			int i, nCount;

			nCount = m_pData.GetLength(1);
			if (frameNumber == m_nFirstFrame)
			{
				int nMajorUnitLength = (int)m_pHorizontalAxis.MajorUnitLength;
				Point pt = m_pHorizontalAxis.Tick(0);
				int nX = pt.X + nMajorUnitLength / 2;
				pt = m_pHorizontalAxis.Tick(0);
				int nY = pt.Y + 1;
				int nPointCount;
				uint j;
				ArrayList list;
				Point pt2;

				nPointCount = m_pData.GetLength(0);
				list = new ArrayList();
				for (j = (uint)nPointCount; j > 0; --j)
				{
					pt2 = new Point(nX, nY);
					list.Add(pt2);
					nX += nMajorUnitLength;
				}
				for (i = 0; i < nCount; ++i)
					WriteTag(false, i, list);
			}

			for (i = 0; i < nCount; ++i)
				Module.PlaceObject(m_pSWFBuilder, (int)m_nDepth - i - (int)m_pLabels.DepthLayers(), (int)(CurrentRatio() * 65535) );
		}

		/// <summary>
		/// Same flat start as Animation3, one series at a time in reverse order.
		/// </summary>
		protected unsafe void Animation4(uint frameNumber)
		{
			int nCount = m_pData.GetLength(1);
      
			if (m_nCurrentItemFrame == 0)
			{
				uint j;
				int nX, nY;
				ArrayList list;
				int nMajorUnitLength, nPointCount;
				Point pt = m_pHorizontalAxis.Tick(0);
				nX = pt.X;
				pt = m_pHorizontalAxis.Tick(0);
				nY = pt.Y + 1;
				nMajorUnitLength = (int)m_pHorizontalAxis.MajorUnitLength;
				nX += nMajorUnitLength / 2;
				nPointCount = m_pData.GetLength(0);
				list = new ArrayList();
				for (j = (uint)nPointCount; j > 0; --j)
				{
					Point pt2 = new Point(nX, nY);
					list.Add(pt2);
					nX += nMajorUnitLength;
				}
				WriteTag(false, nCount - 1 - (int)m_nCurrentItem, list);
			}
			Module.PlaceObject(m_pSWFBuilder, 1 - nCount - (int)m_pLabels.DepthLayers() + (int)m_nDepth + (int)m_nCurrentItem, 
				(int) (CurrentRatio() * 65535) );
		}

		#endregion
	}


	/// <summary>
	/// Represents simple line view. Each value is drawn as a point and line.
	/// </summary>
	internal class CSimpleLineView : CLineView
	{
		public CSimpleLineView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		protected override void InitData()
		{
		}
		#endregion
	}

	/// <summary>
	/// Represents sum line view. Each value is drawn as a point and line and the first drawning is the sum of all other.
	/// </summary>
	internal class CSumLineView : CLineView
	{
		public CSumLineView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		protected override void InitData()
		{
			InitDataSum();
		}
		#endregion
	}

	/// <summary>
	/// Represents normalized sum line view. Each value is drawn as a point and line and the first drawning is the normalized sum.
	/// </summary>
	internal class CNormSumLineView : CLineView
	{
		public CNormSumLineView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		protected override void InitData()
		{
			InitDataNormSum();
		}
		#endregion
	}

	/// <summary>
	/// Represents area view with category axis horizontal and value axis vertical.
	/// </summary>
	internal class CAreaView : CLineView
	{
		public CAreaView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Members

		#endregion

		#region Implementation

		/// <summary>
		/// The LineDraw types count as one item here, since Animation5 falls back to Animation3.
		/// </summary>
		public override uint ItemsCount()
		{
			ViewAnimation type = m_pProps.Animation.Type;
			switch (type)
			{
				case ViewAnimation.AppearSequential: 
				case ViewAnimation.GrowSequential:
					return (uint)m_pData.GetLength(1);
        
				default: 
					return 1;
			}
		}
		
		#endregion

		#region Overrides

		/// <summary>
		/// Creates the morph shape of one series: the area between its line and the zero line of the value axis.
		/// </summary>
		protected override unsafe FDTDefineMorphShape* LineShapeTag(bool isAppearing, Point[] from, Point[] to, ViewItemProperties item)
		{
			// A closed polygon from the line down to Tick(0).Y.
			int nY = m_pHorizontalAxis.Tick(0).Y;
			return Module.MorphShapeCreatePolygonTag(m_pSWFBuilder, isAppearing, DownToAxis(from, nY), DownToAxis(to, nY), item, 
				item.Area.Enabled ? item.Area : null, true);
		}

		/// <summary>
		/// Areas have no segment by segment drawing: the LineDraw animations grow them together.
		/// </summary>
		protected override void Animation5(uint frameNumber)
		{
			Animation3(frameNumber);
		}

		#endregion

		#region Private Helpers

		/// <summary>
		/// Adds a point on the axis under the first and the last point, so 3 points become 5. Needs
		/// at least one point.
		/// </summary>
		private static Point[] DownToAxis(Point[] points, int nY)
		{
			Point[] polygon = new Point[points.Length + 2];
			points.CopyTo(polygon, 1);
			polygon[0] = new Point(points[0].X, nY);
			polygon[points.Length + 1] = new Point(points[points.Length - 1].X, nY);
			return polygon;
		}

		#endregion

	}

	/// <summary>
	/// Represents simple area view. Each value is drawn as a area.
	/// </summary>
	internal class CSimpleAreaView : CAreaView
	{
		public CSimpleAreaView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		protected override void InitData()
		{
		}

		#endregion
	}

	/// <summary>
	/// Represents sum area view. Each value is drawn as an area and the first drawning is the sum of all other.
	/// </summary>
	internal class CSumAreaView : CAreaView
	{
		public CSumAreaView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		protected override void InitData()
		{
			InitDataSum();
		}
		#endregion
	}

	/// <summary>
	/// Represents normalized sum area view. Each value is drawn as an area and the first drawning is the normalized sum.
	/// </summary>
	internal class CNormSumAreaView : CAreaView
	{
		public CNormSumAreaView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		#region Overrides

		protected override void InitData()
		{
			InitDataNormSum();
		}
		#endregion
	}
}
