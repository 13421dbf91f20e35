/*
 * Fill styles: solid, vertical or horizontal linear gradient, or radial gradient from center or a
 * corner.
 */
namespace Dalrivex.Charting
{
	public enum FillType
	{
		Solid = 0,
		LinearGradientVertical = 1,
		LinearGradientHorizontal = 2,
		RadialGradientCenter = 3,
		RadialGradientTopLeft = 4,
		RadialGradientTopRight = 5,
		RadialGradientBottomLeft = 6,
		RadialGradientBottomRight = 7
	}
}
