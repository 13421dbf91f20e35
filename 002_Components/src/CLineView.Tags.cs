using System;
using System.Collections;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CLineView
	{
		public override void WriteSWFFrame(uint frameNumber)
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}

		protected unsafe void WriteTag(bool isAppearing, int line, ArrayList fromPoints)
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}
	}
}
