using Xunit;

namespace Dalrivex.Charting.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void LibraryLoads()
		{
			Assert.NotNull(typeof(FlashChart).Assembly);
		}
	}
}
