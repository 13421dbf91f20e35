/*
 * Choices for how labels are animated, including none.
 */
namespace Dalrivex.Charting
{
	public enum LabelsAnimation
	{
		NoAnimation = 0,
		Appear = 1,
		AppearForward = 2,
		AppearBackward = 3
	}
}
