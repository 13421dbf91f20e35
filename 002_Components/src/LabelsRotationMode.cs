/*
 * Chooses between automatic and manual rotation of labels.
 */
namespace Dalrivex.Charting
{
	public enum LabelsRotationMode
	{
		Automatic = 0,
		Manual = 1
	}
}
