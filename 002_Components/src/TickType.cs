/*
 * Tick mark placement relative to the axis: crossing, inside or outside.
 */
namespace Dalrivex.Charting
{
	public enum TickType
	{
		Cross = 0,
		Inside = 1,
		Outside = 2
	}
}
