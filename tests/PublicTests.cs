/*
 * Calls GamePublic's static helpers directly, mostly without loading a scene, to check money and
 * stars kept per profile, city unlocks, the day goal, clock and kitchen tables, random daily
 * menus, and that ads stop once removed. It also checks that the social and analytics plugins
 * start with the menu and log events, and two small scripts: the joystick and bullets. Tests set
 * GamePublic fields such as selectProfile, current_city and current_level by hand; the harness
 * resets them before the next test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PublicTests : GameTest
{
	[Fact]
	public void CoinsGemsAndStarsAreKeptPerProfile()
	{
		Start("Menu");
		// Profile 1 starts empty, so adding 30 coins and -2 gems gives 30 and -2, while profile 0
		// keeps the 50 coins and 5 gems of its first start.
		GamePublic.selectProfile = "1";
		GamePublic.addCoins(30);
		GamePublic.addGems(-2);
		Assert.Equal(30, GamePublic.getCoins());
		Assert.Equal(-2, GamePublic.getGems());
		Assert.Equal("30", Text(P + "/Menu/BuyContainer/Coins"));
		Assert.Equal(50, GamePublic.getCoinsByProfile(0));
		Assert.Equal(30, GamePublic.getCoinsByProfile(1));
		Assert.Equal(5, GamePublic.getGemsByProfile(0));
		Save("totalStar10", 3);
		Save("totalStar22", 1);
		Save("totalStar102", 2);
		Save("totalStar452", 4);
		// For profile 2 the sum takes totalStar102 and totalStar452 (2 + 4 = 6); for profile 0 it
		// takes totalStar10 and totalStar22 (3 + 1 = 4).
		Assert.Equal(6, GamePublic.getStarsByProfile(2));
		Assert.Equal(4, GamePublic.getStarsByProfile(0));
	}

	[Fact]
	public void CitiesUnlockPerProfileAndTheFirstIsAlwaysOpen()
	{
		// City 1 is open with nothing saved; unlocking city 2 is saved for the selected profile
		// only, so profile 1 still sees it locked.
		Assert.True(GamePublic.isActiveCity("1"));
		Assert.False(GamePublic.isActiveCity("2"));
		GamePublic.updateCityActive("2");
		Assert.True(GamePublic.isActiveCity("2"));
		GamePublic.selectProfile = "1";
		Assert.False(GamePublic.isActiveCity("2"));
	}

	[Fact]
	public void DayGoalsClockAndKitchenTables()
	{
		// At the default level 0 the day goal is 20, and 240 at level 9.
		Assert.Equal(20, GamePublic.getGoalInlevel());
		GamePublic.current_level = 9;
		Assert.Equal(240, GamePublic.getGoalInlevel());
		// 125.7 s shows as "02:05": two minutes and five seconds, with the fraction dropped.
		Assert.Equal("02:05", GamePublic.convertTimeToHumanReading(125.7f));
		Assert.Equal(7, GamePublic.foodItem().Count);
		Assert.Single(GamePublic.bakeryFomula());
		// Each food tag maps to a kitchen department code, and an unknown tag gives -1.
		Assert.Equal(new[] { 101, 110, 102, 102, -1 }, new[] { "Bakery1", "Bakery2", "Meat", "Meat1", "Soup" }.Select(GamePublic.getDeptOfFoodTag));
		// The number of active foods grows with the city from 4 to 7 and stays at 7 from city 4
		// on; drinks grow from 3 to 5 the same way.
		Assert.Equal(new[] { 4, 5, 6, 7, 7 }, new[] { 1, 2, 3, 4, 7 }.Select(c => { GamePublic.current_city = c; return GamePublic.activeFoodInlevel().Count; }));
		Assert.Equal(new[] { 3, 4, 5, 5 }, new[] { 1, 2, 3, 4 }.Select(c => { GamePublic.current_city = c; return GamePublic.activeDrinkInLevel().Count; }));
	}

	[Fact]
	public void DailyFoodsAndDrinksComeFromTheCityLists()
	{
		Start("GamePlay");
		GamePublic.current_city = 4;
		// Sixty draws are enough for both listed tags to appear; every name belongs to city 4's
		// list.
		var foods = Enumerable.Range(0, 60).Select(_ => GamePublic.getFood()).ToList();
		Assert.All(foods, f => Assert.Matches("^(Bakery[1-9]|Salad[1-6]|Batnho-(small|big)soup)$", f.name));
		Assert.Contains(foods, f => f.tag == "Buns");
		Assert.Contains(foods, f => f.tag == "BatLon");
		var drinks = Enumerable.Range(0, 60).Select(_ => GamePublic.getDrink()).ToList();
		// A draw can give no drink at all, and city 0 gives none in twenty draws.
		Assert.Contains(drinks, d => d == null);
		Assert.All(drinks.Where(d => d != null), d => Assert.Matches("^(Coffe|Bottle|Cocacola|Fruit)\\(Clone\\)$", d.name));
		GamePublic.current_city = 0;
		Assert.All(Enumerable.Range(0, 20), _ => Assert.Null(GamePublic.getDrink()));
	}

	[Fact]
	public void AdsAreSkippedOnceRemoved()
	{
		GamePublic.preloadAd();
		GamePublic.showAdsMod();
		GamePublic.showApplovin();
		GamePublic.showRandomFullScreenAds();
		Assert.Contains("show  Adsmod", Log);
		Assert.Contains("show AppLovin", Log);
		Assert.Contains("DPI: ", Log);
		// Once ads are removed, none of the three calls writes anything, so the log keeps its
		// length.
		int lines = Log.Length;
		GamePublic.isRemoveAds = true;
		GamePublic.showAdsMod();
		GamePublic.showApplovin();
		GamePublic.showRandomFullScreenAds();
		Assert.Equal(lines, Log.Length);
	}

	[Fact]
	public void SocialAndAnalyticsPluginsStartWithTheMenu()
	{
		Start("Menu");
		Assert.Contains("FB event: fb_mobile_activate_app", Log);
		Assert.Contains("Analytics started: ", Log);
		Assert.True(Get<FacebookHelper>("Plugins").enabled);
		// Pausing and resuming the engine logs exactly one more app activation.
		int activations = Regex.Matches(Log, "FB: app activated").Count;
		Engine.Pause(true);
		Engine.Pause(false);
		Assert.Equal(activations + 1, Regex.Matches(Log, "FB: app activated").Count);
		// The Plugins object is still found after Continue loads another scene.
		Click(P + "/Menu/Continue");
		Assert.NotNull(Find("Plugins"));
		FacebookLogHelper.Instance.LogAchievedLevel(3);
		FacebookLogHelper.Instance.LogGems(5);
		FacebookLogHelper.Instance.LogCoin(500);
		FacebookLogHelper.Instance.LogItem("freeze");
		FacebookLogHelper.Instance.LogRatedApp();
		foreach (string line in new[] { "fb_mobile_level_achieved 3", "FB purchase: 5 gem", "FB purchase: 500 coin", "FB purchase: 1 item", "fb_mobile_rate" })
			Assert.Contains(line, Log);
	}

	[Fact]
	public void JoystickTakesTheKeyboardOnWindowsAndBulletsExpire()
	{
		// The joystick is visible on the default platform and hidden once the platform reads as
		// WindowsPlayer, where the keyboard is used.
		var joystick = new GameObject("Joystick").AddComponent<EasyJoystick>();
		new GameObject("Control").AddComponent<ManualControl>().Joystick = joystick;
		Host.Run(0.1f);
		Assert.True(joystick.visible);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Host.Run(0.1f);
		Assert.False(joystick.visible);
		Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
		Host.Run(1);
		// The bullet moves about 0.8 along z in its first second and is destroyed by 2.1 s.
		Assert.Equal(0.8f, bullet.transform.localPosition.z, 1);
		Host.Run(1.1f);
		Assert.True(bullet == null);
	}
}
