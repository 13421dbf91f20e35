namespace Dalrivex.Charting
{
	/// <summary>
	/// Choices for how chart elements animate in, together or in sequence.
	/// </summary>
	public enum ViewAnimation
	{
		NoAnimation = 0,
		AppearTogether = 1,
		AppearSequential = 2,
		GrowTogether = 3,
		GrowSequential = 4,
		LineDrawTogether = 5,
		LineDrawSequential = 6
	}
}
