using System;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal partial class CPieView
	{
		protected unsafe void Animation0(uint frameNumber)
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}

		protected unsafe void Animation1(uint frameNumber)
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}

		protected unsafe void Animation2(uint frameNumber)
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}

		protected unsafe void Animation3(uint frameNumber)
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}

		protected unsafe void Animation4(uint frameNumber)
		{
			throw new NotImplementedException("Chart components: every chart type and every animation draws");
		}
	}
}
