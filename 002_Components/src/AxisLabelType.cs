/*
 * Choice between placing axis labels between ticks or on ticks.
 */
namespace Dalrivex.Charting
{
	internal enum AxisLabelType
	{
		LabelsBetweenTicks = 0,
		LabelsOnTicks = 1
	}
}
