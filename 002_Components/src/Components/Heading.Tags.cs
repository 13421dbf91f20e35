/*
 * Creates the heading text in its font, measures it, and places it at the heading point and depth.
 */
using System;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CHeading
	{
		protected unsafe void WriteTextTag()
		{
			PlaceText(StringCreateTag(m_pProps.Text, m_pProps.Font), StringSize(m_pProps.Text, m_pProps.Font, 0),
				m_HeadingPoint, 0, (int)m_nDepth);
		}
	}
}
