/*
 * Choices for how the movie is scaled to the control's area.
 */
namespace Dalrivex.Charting
{
	public enum FlashScale
	{
		ShowAll = 0,
		NoBorder = 1,
		ExactFit = 2
	}
}
