/*
 * Playback quality levels for the movie, from Low to Best.
 */
namespace Dalrivex.Charting
{
	public enum FlashQuality
	{
		Low = 0,
		AutoLow = 1,
		AutoHigh = 2,
		Medium = 3,
		High = 4,
		Best = 5
	}
}
