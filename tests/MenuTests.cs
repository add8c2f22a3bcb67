/*
 * Exercises the Menu, ProfileScene and ChooseCharacter scenes: first-start grants, the saved
 * profile and ad removal, downloading the rating config and the popups it drives, the daily
 * come-back bonus, starting or resetting a game, the music switch and the shop. Several tests call
 * Restart and start the menu again to show that saved state survives a new start while once-only
 * rewards are not paid twice. Expectations about plugins, alerts and the store are checked through
 * lines the game writes to the captured log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	const string M = P + "/Menu";

	[Fact]
	public void FirstStartGrantsCoinsAndGemsOnce()
	{
		Start("Menu", 2);
		// 50 coins and 4 gems granted once, and the first day's come-back gem.
		Assert.Equal("50", Text(M + "/BuyContainer/Coins"));
		Assert.Equal("5", Text(M + "/BuyContainer/Gems"));
		// A local notification is scheduled 86400 s ahead, and no ad is loaded.
		Assert.Contains("Notification in 86400 s", Log);
		Assert.Contains("no ad loaded", Log);
		// No listener is started here, so no rating config is downloaded or saved.
		Assert.False(Saved("Ratting"));
		// After a new start the balances are unchanged: neither the grant nor the day's come-back
		// gem is paid again.
		Restart();
		Start("Menu");
		Assert.Equal("50", Text(M + "/BuyContainer/Coins"));
		Assert.Equal("5", Text(M + "/BuyContainer/Gems"));
	}

	[Fact]
	public void SavedProfileAndRemovedAdsApplyAtStart()
	{
		// The saved profile 2 is selected at start and the come-back gem goes to it, giving 5,
		// while profile 0 shows 4; the saved ad removal hides the removeAds button.
		Save("lastSelectProfile", 2);
		Save("isRemoveAds", true);
		Start("Menu");
		Assert.Equal("2", GamePublic.selectProfile);
		Assert.Equal("50", Text(M + "/BuyContainer/Coins"));
		Assert.Equal(5 + 1, GamePublic.getGemsByProfile(2));
		Assert.Equal(4, GamePublic.getGemsByProfile(0));
		Assert.Null(Find(M + "/removeAds"));
		Restart();
		Start("Menu");
		Assert.Equal(50, GamePublic.getCoinsByProfile(2));
	}

	[Fact]
	public void RatingConfigIsDownloadedThenDrivesPopupsAndShareBonus()
	{
		// The first start downloads the config and saves it under "Ratting"; the listener is
		// disposed before the assertions below, so the second start works from the saved copy.
		using (ServeRating(Rating))
		{
			Start("Menu");
			Assert.NotNull(Find(M));
			Assert.Contains("<key>CanRate_</key>", Load<string>("Ratting"));
			Restart();
			Start("Menu");
		}
		Assert.Contains("Alert: News - A new city", Log);
		// Answering OK to the custom popup alert opens its URL.
		EtceteraAndroidManager.alertButtonClickedEvent("OK");
		Assert.Contains("OpenURL: https://example.org/news", Log);
		long coins = GamePublic.getCoins();
		// Two shares pay the 100-coin bonus once, and the coin label is refreshed.
		Click(M + "/Share");
		Click(M + "/Share");
		Assert.Contains("Social post (not posted)", Log);
		Assert.Equal(coins + 100, GamePublic.getCoins());
		Assert.Equal((coins + 100).ToString(), Text(M + "/BuyContainer/Coins"));
	}

	[Fact]
	public void RatingPopupFollowsTheCountersUntilRated()
	{
		Save("Ratting", Rating);
		Start("Menu");
		Transform panel = Find(P).transform;
		// Where is lazy, so ToArray runs the calls in order from 0 to 16, each comparing the
		// panel's child count before and after; with the saved counters a popup appears at 0, 3,
		// 6, 11 and 16.
		int[] shown = Enumerable.Range(0, 17).Where(i =>
		{
			int before = panel.childCount;
			GamePublic.showCustomRate(i);
			return panel.childCount > before;
		}).ToArray();
		Assert.Equal(new[] { 0, 3, 6, 11, 16 }, shown);
		// Once isRating is saved, a count that opened a popup before opens none.
		Save("isRating", true);
		int count = panel.childCount;
		GamePublic.showCustomRate(3);
		Assert.Equal(count, panel.childCount);
	}

	/// <summary>
	/// Stores the streak length and the last bonus day as an OLE Automation date, daysAgo days
	/// back.
	/// </summary>
	static void SaveStreak(int days, int daysAgo)
	{
		Save("DailyBonus", days);
		Save("DateBonus", DateTime.Now.AddDays(-daysAgo).ToOADate());
	}

	[Fact]
	public void ComeBackBonusPaysTheStreakOncePerDay()
	{
		// A streak of 3 paid yesterday makes today day 4: 4 gems on top of the 4 already held
		// gives 8, and the saved streak becomes 4.
		SaveStreak(3, 1);
		// A device on another calendar, a first game late in a month weeks ago, the share offer on.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		// A culture whose default calendar is not Gregorian is active while srTime is written and
		// while the menu starts, then the previous culture is restored for the assertions.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
		Save("firstGame", true);
		// Subtracting today's day number lands on the last day of the previous month, and a month
		// earlier gives a late day of the month before.
		Save("srTime", DateTime.Now.AddDays(-DateTime.Now.Day).AddMonths(-1).ToString());
		GamePublic.dateTimeSr = "01/01/2100";
		Start("Menu");
		System.Globalization.CultureInfo.CurrentCulture = culture;
		Assert.Equal(4 + 4, GamePublic.getGems());
		Assert.Equal(4, Load<int>("DailyBonus"));
		// Cells up to today are unlocked; the next cell stays locked, is marked as tomorrow's and
		// shows its 5-gem reward.
		Assert.Null(Find(P + "/ComeBack(Clone)/CellComeBack4/Lock"));
		Assert.NotNull(Find(P + "/ComeBack(Clone)/CellComeBack5/Lock"));
		Assert.NotNull(Find(P + "/ComeBack(Clone)/CellComeBack5/Tomorrow"));
		Assert.Equal("5 GEMS", Text(P + "/ComeBack(Clone)/CellComeBack5/Gems"));
		Click(P + "/ComeBack(Clone)/Close");
		Assert.Null(Find(P + "/ComeBack(Clone)"));
		// A second check on the same day opens no popup and pays nothing: gems stay at 8.
		Get<MenuController>(M).dailyBonusCheck();
		Host.Run(0.2f);
		Assert.Null(Find(P + "/ComeBack(Clone)"));
		Assert.Equal(8, GamePublic.getGems());
	}

	[Theory]
	[InlineData(3, 2)]
	[InlineData(7, 1)]
	public void ComeBackStreakRestartsAfterASkippedDayOrTheSeventh(int days, int daysAgo)
	{
		// A streak with a skipped day (3, two days ago) or a completed streak (7, yesterday)
		// restarts at 1 and pays one gem.
		SaveStreak(days, daysAgo);
		Start("Menu");
		Assert.Equal(4 + 1, GamePublic.getGems());
		Assert.Equal(1, Load<int>("DailyBonus"));
	}

	[Fact]
	public void NewGameStartsOrOffersAReset()
	{
		Start("Menu");
		MenuController menu = Get<MenuController>(M);
		// Without a saved Profile, NewGame goes straight to ChooseCharacter and saves one; with
		// it, NewGame opens the reset menu instead.
		menu.removeKey(GamePublic.sceneObjectFile + "?tag=Profile");
		Click(M + "/NewGame");
		Assert.Equal("ChooseCharacter", Application.loadedLevelName);
		Assert.True(Saved("Profile"));
		Start("Menu");
		Click(M + "/NewGame");
		Click(P + "/ResetMenu(Clone)/Close");
		Assert.Null(Find(P + "/ResetMenu(Clone)"));
		Save("lastDayUnlock11", true);
		Save("totalStar10", 3);
		Click(M + "/NewGame");
		// Reset clears the selected profile's coins, star and unlock keys before going on to
		// ChooseCharacter.
		Click(P + "/ResetMenu(Clone)/Reset");
		Assert.Equal("ChooseCharacter", Application.loadedLevelName);
		Assert.Equal(0, GamePublic.getCoins());
		Assert.False(Saved("lastDayUnlock11") || Saved("totalStar10"));
		Start("Menu");
		Save("lastDayUnlock11", true);
		// With profile 1 selected, Reset deletes that profile's totalStar101 but keeps
		// lastDayUnlock11, which has no profile suffix.
		GamePublic.selectProfile = "1";
		Save("Profile1", true);
		Save("totalStar101", 3);
		Click(M + "/NewGame");
		Click(P + "/ResetMenu(Clone)/Reset");
		Assert.False(Saved("totalStar101"));
		Assert.True(Saved("lastDayUnlock11"));
		Start("Menu");
		Click(M + "/Continue");
		Assert.Equal("WorldScene", Application.loadedLevelName);
		Start("Menu");
		Click(M + "/Rate");
		Assert.Contains("OpenURL: " + GamePublic.gameurl, Log);
	}

	[Fact]
	public void ProfileSceneShowsSlotsAndSelectsOne()
	{
		// Keys without a suffix belong to profile 0, shown in slot Profile1, and keys ending in 1
		// to slot Profile2; each slot's chapter label comes from its unlock keys, and slot 3,
		// without data, shows "-".
		Save("Profile1", true);
		Save("totalMoney1", 120L);
		Save("totalGem1", 7L);
		Save("lastActiveCity-31", true);
		Save("lastDayUnlock321", true);
		Save("Profile", true);
		Save("lastDayUnlock16", true);
		Save("lastActiveCity-2", true);
		Save("lastDayUnlock23", true);
		Start("ProfileScene");
		Assert.Equal("Chapter 23", Text(P + "/Profile1/ChapterLabel"));
		Assert.Equal("Chapter 32", Text(P + "/Profile2/ChapterLabel"));
		Assert.Equal("120", Text(P + "/Profile2/GoldLabel"));
		Assert.Equal("7", Text(P + "/Profile2/GemsLabel"));
		Assert.Equal("-", Text(P + "/Profile3/GoldLabel"));
		// Picking slot 2 saves profile 1 as last selected and returns to the menu, which shows 170
		// coins: the saved 120 plus the 50 granted on this first start.
		Click(P + "/Profile2", 1);
		Assert.Equal(1, Load<int>("lastSelectProfile"));
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("170", Text(M + "/BuyContainer/Coins"));
		Click(M + "/Profile");
		Click(P + "/Back");
		Assert.Equal("Menu", Application.loadedLevelName);
		// With the Profile key deleted, picking slot 1 saves it again.
		ES2.Delete(GamePublic.sceneObjectFile + "?tag=Profile");
		Click(M + "/Profile");
		Click(P + "/Profile1", 0);
		Assert.True(Saved("Profile"));
	}

	[Fact]
	public void CharacterChoiceBringsTheChosenCardForwardAndMovesOn()
	{
		Start("ChooseCharacter");
		// The chosen card's background rises to depth 3 above the other's 1, and only it shows the
		// message.
		Click(P + "/Boy");
		Assert.Equal(3, Find(P + "/Boy/Background").GetComponent<UISprite>().depth);
		Assert.Equal(1, Find(P + "/Girl/Background").GetComponent<UISprite>().depth);
		Assert.NotNull(Find(P + "/Boy/Message"));
		Assert.Null(Find(P + "/Girl/Select"));
		Click(P + "/Play");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Start("ChooseCharacter");
		Click(P + "/Back");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MusicButtonTogglesAndIsRestoredAtTheNextStart()
	{
		Start("Menu");
		// The switch saves enableSound as false and stops the music; after a new start the music
		// stays off and the button shows the off texture.
		Click(M + "/musicButton");
		Assert.False(Load<bool>("enableSound"));
		Assert.False(Get<AudioSource>(M + "/musicButton").isPlaying);
		Restart();
		Start("Menu");
		Assert.False(Get<AudioSource>(M + "/musicButton").isPlaying);
		Assert.Equal("MenuScene/music_off", Get<UITexture>(M + "/musicButton").mainTexture.name);
	}

	[Fact]
	public void ShopAndRestoreButtonsReachTheStore()
	{
		Start("Menu");
		Click(M + "/Shop");
		Assert.NotNull(Find(P + "/CoinPanel(Clone)"));
		Click(M + "/restore");
		Assert.Contains("restore transactions", Log);
	}
}
