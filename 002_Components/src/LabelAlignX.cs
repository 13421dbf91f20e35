/*
 * Horizontal label alignment: center, left or right.
 */
namespace Dalrivex.Charting
{
	internal enum LabelAlignX
	{
		LabelXCenter = 0,
		LabelXLeft = 1,
		LabelXRight = 2
	}
}
