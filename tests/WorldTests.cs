/*
 * Covers the world map and the shops reached from the map or the menu: the stage panel with won
 * days and stars, unlocking a city, buying powers, tableware and store packs, and free video
 * offers. Store purchases in tests are not paid, which the store logs, so payment is checked by
 * raising StoreEvents.OnItemPurchased directly. Coins and gems are added through GamePublic before
 * buying, and each price is read back from the remaining balance.
 */
using System.Linq;
using Soomla;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	const string Stage = P + "/StagePanel1";

	[Fact]
	public void StagePanelShowsWonDaysAndStartsOne()
	{
		// profile 1 is selected after the map loads but before the city is opened, so its keys
		// count and profile 0's totalStar10 does not: day 1 shows 2 of 3 stars, day 2 is open and
		// day 3 locked.
		Save("lastDayUnlock111", true);
		Save("totalStar101", 2);
		Save("totalStar10", 3);
		Start("WorldScene");
		GamePublic.selectProfile = "1";
		Click(P + "/WorldSceneController/City1", 1);
		// The instruction shows the first time a city is opened and not the next time.
		Assert.NotNull(Find(P + "/Instruction"));
		Assert.Equal("DAY 1", Text(Stage + "/Grid/0/Label"));
		Assert.Equal(new[] { "WorldScene/star", "WorldScene/star", "WorldScene/star-none" },
			Find(Stage + "/Grid/0").transform.Cast<Transform>().Skip(1).Select(t => t.GetComponent<UITexture>().mainTexture.name));
		Assert.Equal("DAY 2", Text(Stage + "/Grid/1/Label"));
		Assert.Equal(0, Find(Stage + "/Grid/2").transform.childCount);
		Assert.Equal("WorldScene/stage-Lock", Get<UITexture>(Stage + "/Grid/2").mainTexture.name);
		Assert.Equal("2/30", Text(Stage + "/TotalStar"));
		Assert.Equal(0.1f, Get<UIScrollBar>(Stage + "/ScrollBar").value);
		// The second cell starts day index 1 of city 1 in GamePlay.
		Click(Stage + "/Grid/1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(1, GamePublic.current_level);
		Assert.Equal(1, GamePublic.current_city);
		Start("WorldScene");
		Click(P + "/WorldSceneController/City1", 1);
		Assert.Null(Find(P + "/Instruction"));
		Click(Stage + "/Close", 1);
		Assert.Null(Find(Stage));
	}

	[Fact]
	public void WashDayCellOpensTheWashingScene()
	{
		Save("lastDayUnlock15", true);
		Start("WorldScene");
		Click(P + "/WorldSceneController/City1", 1);
		// The sixth cell, index 5, is the wash day; its label keeps a trailing space.
		Assert.Equal("Wash ", Text(Stage + "/Grid/5/Label"));
		Click(Stage + "/Grid/5");
		Assert.Equal("Washing", Application.loadedLevelName);
	}

	[Fact]
	public void CityUnlockTakesThePriceOrSendsToTheGemShop()
	{
		Start("WorldScene");
		// Without funds the unlock raises an alert, and OK opens the gem shop.
		Click(P + "/Unlock2");
		Click(P + "/UnlockLevel2/UnlockButton");
		Assert.Contains("Alert: Unlock Level", Log);
		EtceteraAndroidManager.alertButtonClickedEvent("OK");
		Host.Run(0.2f);
		Assert.NotNull(Find(P + "/GemPanel(Clone)"));
		GamePublic.addCoins(600);
		GamePublic.addGems(6);
		// With 600 coins and 6 gems the unlock leaves 100 and 1, so city 2 costs 500 coins and 5
		// gems; only city 2 becomes available.
		Click(P + "/UnlockLevel2/UnlockButton");
		Assert.Null(Find(P + "/UnlockLevel2"));
		Assert.Equal(100, GamePublic.getCoins());
		Assert.Equal(1, GamePublic.getGems());
		Assert.True(GamePublic.isActiveCity("2"));
		Assert.True(Get<CityItemManager>(P + "/WorldSceneController/City2").isAvaiableCity);
		Assert.False(Get<CityItemManager>(P + "/WorldSceneController/City3").isAvaiableCity);
	}

	[Fact]
	public void PowerShopSellsAnUpgradeThroughTheConfirmPopup()
	{
		Start("WorldScene");
		GamePublic.addCoins(600);
		GamePublic.addGems(10);
		Click(P + "/ShopButton");
		Transform grid = Find(P + "/PowerPanel(Clone)/Grid").transform;
		// The power shop lists 20 items.
		Assert.Equal(20, grid.childCount);
		Click(grid.GetChild(1).gameObject);
		Assert.Equal("Level 1", Text(P + "/PowerPanel(Clone)/titleLabel"));
		Assert.Equal("Increase profit by 10%", Text(P + "/PowerPanel(Clone)/desLabel"));
		// The item at index 1 costs 500 coins, so its confirm popup has no gem icon and buying
		// leaves 100 of 600.
		Assert.Equal("500 coins", Text(P + "/PowerPanel(Clone)/priceLabel"));
		Click(P + "/PowerPanel(Clone)/Purchase");
		Assert.Equal("500", Text(P + "/ConfirmPopup(Clone)/Price"));
		Assert.Null(Find(P + "/ConfirmPopup(Clone)/IconGem"));
		Click(P + "/ConfirmPopup(Clone)/Buy");
		Assert.Null(Find(P + "/ConfirmPopup(Clone)"));
		Assert.Equal(100, GamePublic.getCoins());
		Assert.True(Load<bool>("unlockPower1type1"));
		// The item at index 6 costs 5 gems (10 down to 5); buying it again is refused with a
		// dialog.
		Click(grid.GetChild(6).gameObject);
		Click(P + "/PowerPanel(Clone)/Purchase");
		Click(P + "/ConfirmPopup(Clone)/Buy");
		Assert.Equal(5, GamePublic.getGems());
		Click(P + "/PowerPanel(Clone)/Purchase");
		Assert.Contains("Dialog: You already bought this item.", Log);
		// With only 100 coins left, the item at index 11 sends the player to the coin shop.
		Click(grid.GetChild(11).gameObject);
		Click(P + "/PowerPanel(Clone)/Purchase");
		Assert.NotNull(Find(P + "/CoinPanel(Clone)"));
		Click(P + "/PowerPanel(Clone)/Close", 1);
		Assert.Null(Find(P + "/PowerPanel(Clone)"));
	}

	[Fact]
	public void BuyPowerPromptOpensTheGemShopOrCloses()
	{
		Start("WorldScene");
		Click(P + "/BuyPowerButton");
		// Choosing gems opens the gem shop and closes the prompt.
		Click(P + "/BuyPower/Gems");
		Assert.NotNull(Find(P + "/GemPanel(Clone)"));
		Assert.Null(Find(P + "/BuyPower"));
		Start("WorldScene");
		Click(P + "/BuyPowerButton");
		Click(P + "/BuyPower/Close");
		Assert.Null(Find(P + "/BuyPower"));
	}

	[Fact]
	public void MyRestaurantSellsTablewareByCategory()
	{
		const string R = P + "/MyRestaurantPanel(Clone)";
		Start("WorldScene");
		Click(P + "/MyRestaurantButton");
		// The panel opens on a category that lists big_tb1; the plate button switches to plates.
		Assert.NotNull(Find(R + "/Grid/big_tb1"));
		Assert.Null(Find(R + "/Grid/p2"));
		Click(R + "/PlateButton");
		Assert.Null(Find(R + "/Grid/big_tb1"));
		Click(R + "/Grid/p2");
		// With no coins, Purchase opens the coin shop; with 500 it buys p2 for 300, saves it as
		// owned and newest, and hides Purchase.
		Click(R + "/Purchase");
		Assert.NotNull(Find(P + "/CoinPanel(Clone)"));
		GamePublic.addCoins(500);
		Click(R + "/Purchase");
		Assert.Equal(200, GamePublic.getCoins());
		Assert.True(Load<bool>("p2"));
		Assert.Equal("p2", Load<string>("newestPlate"));
		Assert.Null(Find(R + "/Purchase"));
		// Selecting an owned plate makes it the newest without a purchase.
		Save("p1", true);
		Click(R + "/Grid/p1");
		Assert.Equal("p1", Load<string>("newestPlate"));
		Assert.Null(Find(R + "/Purchase"));
		Click(R + "/Back");
		Assert.Null(Find(R));
	}

	[Fact]
	public void ShopsAskTheStoreWhichAnswersUnpaid()
	{
		Start("Menu");
		// The shop pauses a running game; every pack, the starter pack and ad removal go to the
		// store, which logs each as not paid, and coins stay at 50.
		GamePublic.currentState = GamePublic.GameState.GameRunning;
		Click(P + "/Menu/Shop");
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		foreach (string pack in new[] { "coins500", "coins10000", "pack1", "pack2" })
			Click(P + "/CoinPanel(Clone)/" + pack);
		Click(P + "/Menu/StarterPack");
		Click(P + "/Menu/StartedPack/Buy");
		Click(P + "/Menu/removeAds");
		foreach (string id in new[] { "500_coins", "10000_coins", "pack1", "pack2", "sbpack", "no_ads" })
			Assert.Contains("Store: purchase not paid " + id, Log);
		Assert.Equal(50, GamePublic.getCoins());
		// Closing the coin shop resumes the game.
		Click(P + "/CoinPanel(Clone)/Close");
		Assert.Null(Find(P + "/CoinPanel(Clone)"));
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Click(P + "/Menu/StartedPack/Close");
		Assert.Null(Find(P + "/Menu/StartedPack"));
		GamePublic.openGemPanel();
		Host.Run(0.2f);
		Click(P + "/GemPanel(Clone)/gems100");
		Assert.Contains("Store: purchase not paid 100_gems", Log);
		Click(P + "/Menu/BuyContainer/AddCoins");
		Assert.NotNull(Find(P + "/CoinPanel(Clone)"));
	}

	[Fact]
	public void PaidPurchaseIsCreditedByTheEventHandler()
	{
		Start("Menu");
		// Raising the purchase event credits 500 coins and 25000 for PACK1, and the coin label
		// follows.
		StoreEvents.OnItemPurchased(Mysoomla.PACK_500COINS, "");
		StoreEvents.OnItemPurchased(Mysoomla.PACK1, "");
		Assert.Equal(50 + 500 + 25000, GamePublic.getCoins());
		Assert.Equal("25550", Text(P + "/Menu/BuyContainer/Coins"));
		// Ad removal is saved, so after a new start the removeAds button is gone.
		StoreEvents.OnItemPurchased(Mysoomla.REMOVE_ADS, "");
		Restart();
		Start("Menu");
		Assert.Null(Find(P + "/Menu/removeAds"));
	}

	[Fact]
	public void FreeVideoOffersPauseResumeAndCreditNothing()
	{
		Start("Menu");
		// With no ad ready, the menu's video button only logs that.
		Click(P + "/Menu/Video");
		Assert.Contains("Video ad earn1Gem: no ad ready", Log);
		Start("GamePlay");
		long gems = GamePublic.getGems();
		Click(P + "/FreeGems");
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		// Closing the gem offer opens the video popup, and the game stays paused until Yes resumes
		// it.
		Click(P + "/PopupOverGems/Close");
		Assert.Equal(" WOULD YOU LIKE TO GET A FREE GEM FOR WATCHING A VIDEO?", Text(P + "/PopupVideo(Clone)/Message"));
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		Click(P + "/PopupVideo(Clone)/Yes");
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Assert.Equal("earn1Gem", UnityAdsHelper.zoneID);
		// Yes sets the video zone, but no video plays, so no gem is credited.
		Assert.Equal(gems, GamePublic.getGems());
		Click(P + "/FreeCoins");
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		Click(P + "/PopUpCoinGemFree/Close");
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Start("GamePlay");
		Click(P + "/FreeGems");
		// The gem offer's own button opens the gem shop instead.
		Click(P + "/PopupOverGems/Gems");
		Assert.NotNull(Find(P + "/GemPanel(Clone)"));
	}
}
