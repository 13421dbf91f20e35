/*
 * Where the legend sits around the chart, or None.
 */
namespace Dalrivex.Charting
{
	public enum LegendPlacement
	{
		Right = 0,
		Left = 1,
		Bottom = 2,
		Top = 3,
		None = 4
	}
}
