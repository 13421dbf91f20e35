using System;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CHeading
	{
		protected unsafe void WriteTextTag()
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}
	}
}
