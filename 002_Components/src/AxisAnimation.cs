/*
 * Named choices for how a chart axis is animated, including none.
 */
namespace Dalrivex.Charting
{
	public enum AxisAnimation
	{
		NoAnimation = 0,
		Appear = 1,
		MiddleDraw = 2,
		SlideForward = 3,
		SlideBackward = 4
	}
}
