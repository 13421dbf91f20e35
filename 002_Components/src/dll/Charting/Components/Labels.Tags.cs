using System;
using System.Collections;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CLabels
	{
		public Point StringPoint(int index)
		{
			return StringPoint(m_pStrings[index] as string, m_pProps, (Point)m_pPoints[index], m_nDegRotation);
		}

		public Rectangle StringRectangle(int index)
		{
			return StringRectangle(m_pStrings[index] as string, m_pProps, (Point)m_pPoints[index], m_nDegRotation);
		}

		protected unsafe void WriteTextTags()
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}
	}
}
