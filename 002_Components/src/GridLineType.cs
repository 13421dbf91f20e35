/*
 * Choice between drawing major and minor grid lines or only major ones.
 */
namespace Dalrivex.Charting
{
	public enum GridLineType
	{
		MajorMinor = 0,
		Major = 1
	}
}
