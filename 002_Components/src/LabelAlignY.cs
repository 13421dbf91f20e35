/*
 * Vertical label alignment: center, bottom or top.
 */
namespace Dalrivex.Charting
{
	internal enum LabelAlignY
	{
		LabelYCenter = 0,
		LabelYBottom = 1,
		LabelYTop = 2
	}
}
