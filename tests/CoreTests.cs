using Core.Ads;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoreTests
{
	[Fact]
	public void AdPlacementKeepsItsRewardAndFormatsAsText()
	{
		AdPlacement placement = new AdPlacement("a", "b", 5);
		Assert.Equal("a", placement.getPlacementName());
		Assert.Equal("b", placement.getRewardName());
		Assert.Equal(5, placement.getRewardAmount());
		Assert.Equal("a : b : 5", placement.ToString());
	}
}
