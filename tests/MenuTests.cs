using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstStartShowsTheStartingCoinsAndGems()
	{
		Start("Menu", 2);
		// 50 coins and 4 gems granted once, and the first day's come-back gem.
		Assert.Equal("50", Text(P + "/Menu/BuyContainer/Coins"));
		Assert.Equal("5", Text(P + "/Menu/BuyContainer/Gems"));
		Assert.True(Load<bool>("add5gems50coins"));
	}
}
