/*
 * Chart kinds: area, column, line and row as simple, sum or normalized sum, plus pie.
 */
namespace Dalrivex.Charting
{
	public enum ChartType
	{
		Area = 0,
		AreaSum = 1,
		AreaNormalizedSum = 2,
		Column = 3,
		ColumnSum = 4,
		ColumnNormalizedSum = 5,
		Line = 6,
		LineSum = 7,
		LineNormalizedSum = 8,
		Pie = 9,
		Row = 10,
		RowSum = 11,
		RowNormalizedSum = 12
	}
}
