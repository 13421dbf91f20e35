/*
 * Gives per-index access to each label's anchor point and rectangle, and writes every label string
 * as a text tag placed at its own depth.
 */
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
			for (int i = 0; i < m_pStringsPoints.Count; i++)
			{
				string text = m_pStrings[i] as string;
				// Depths count down from m_nDepth, so with m_nDepth 10 and three strings the tags
				// land at depths 10, 9 and 8.
				PlaceText(StringCreateTag(text, m_pProps), StringSize(text, m_pProps, 0),
					(Point)m_pStringsPoints[i], m_nDegRotation, (int)m_nDepth - i);
			}
		}
	}
}
