/*
 * Plays the dish-washing mini game: its help screens and clock, moving dishes from the pile
 * through the sink to the rack, and what winning or losing a day pays, saves and shows. Washing
 * loads the scene and dismisses both help screens, Begin only dismisses them after a scene reload,
 * and EndDay sets the washed count directly and lets 60 s pass so the clock runs out. WashOneDish
 * performs the three drags that wash and store one dish. NextDay tests check which scene follows
 * each day.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WashingTests : GameTest
{
	const string W = P + "/WashingController";

	static WashingController Washing()
	{
		GamePublic.preloadAd(); // as the menu does at every start; the end of a day may show an ad
		Start("Washing");
		return Begin();
	}

	static WashingController Begin()
	{
		Click(P + "/help1");
		Click(P + "/help2");
		return Get<WashingController>(W);
	}

	static void EndDay(int dishes)
	{
		// Setting the count skips washing each dish by hand; 60 s is enough for the clock to end
		// the day.
		Get<WashingController>(W).currentQuest = dishes;
		Host.Run(60);
	}

	static void WashOneDish()
	{
		// Pile to sink brings a dirty dish, sink to pile washes it, and sink to rack stores it.
		Host.Drag(P + "/batdiaban", P + "/Sink");
		Host.Drag(P + "/Sink", P + "/batdiaban");
		Host.Drag(P + "/Sink", P + "/Rack");
	}

	[Fact]
	public void HelpScreensLeadToTheClock()
	{
		// The scene opens paused behind the help screens; the clock only starts running after the
		// second one is dismissed.
		Start("Washing", 2);
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		Assert.Equal("Mini game 1 \n Clean 15 in 1 minute", Text(P + "/questLabel"));
		Click(P + "/help1");
		Assert.Null(Find(P + "/help1"));
		Assert.NotNull(Find(P + "/help2"));
		Click(P + "/help2", 1.5f);
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Assert.NotNull(Find(P + "/TitlePanel(Clone)"));
		// The 1.5 s run after dismissal takes the minute down to 58.5 s, shown as "00:58" with the
		// fraction dropped.
		Assert.Equal("00:58", Text(P + "/timeLabel"));
		Click(P + "/PauseButton");
		Assert.NotNull(Find(P + "/PauseMenu(Clone)"));
	}

	[Fact]
	public void DishGoesFromThePileThroughTheSinkToItsRack()
	{
		WashingController wc = Washing();
		Host.Drag(P + "/batdiaban", P + "/Sink");
		// An empty sink has two children, so the dish is the third.
		string dirty = Find(P + "/Sink").transform.GetChild(2).name;
		Assert.Contains(dirty, new[] { "diaban", "batto-ban", "batnho-ban" });
		Assert.NotNull(Find(P + "/Sink/DirtyWater"));
		// Dragging the sink onto itself leaves the dirty dish as it was.
		Host.Drag(P + "/Sink", P + "/Sink");
		Assert.Equal(dirty, Find(P + "/Sink").transform.GetChild(2).name);
		Host.Drag(P + "/Sink", P + "/batdiaban");
		string clean = Find(P + "/Sink").transform.GetChild(2).name;
		// Each dirty name maps, by position, to its clean counterpart.
		Assert.Equal(new[] { "Diasach", "Batto-sach", "Batnho-sach" }[new[] { "diaban", "batto-ban", "batnho-ban" }.ToList().IndexOf(dirty)], clean);
		Host.Drag(P + "/Sink", P + "/Rack");
		Assert.Equal("1", Text(P + "/counterLabel"));
		Assert.Equal(2, Find(P + "/Sink").transform.childCount);
		// The rack slot holding one child holds the stored clean dish.
		Assert.Equal(clean + "(Clone)", Find(P + "/Rack").transform.Cast<Transform>().Single(t => t.childCount == 1).GetChild(0).name);
		// Dragging from the pile straight to the rack adds nothing: the sink keeps its two
		// children and the count stays 1.
		Host.Drag(P + "/batdiaban", P + "/Rack");
		Assert.Equal(2, Find(P + "/Sink").transform.childCount);
		Assert.Equal(1, wc.currentQuest);
	}

	[Fact]
	public void DayWonPaysSavesAndShowsTheEndScreen()
	{
		// With profile 1 selected, the saved keys end in 1.
		GamePublic.selectProfile = "1";
		WashingController wc = Washing();
		// Fifteen dishes at 10 coins each pay 150, earn one star of three and unlock the next day.
		for (int i = 0; i < 15; i++) WashOneDish();
		Assert.Equal("15", Text(P + "/counterLabel"));
		Host.Run(60);
		const string O = P + "/GameOverPrefab(Clone)";
		Assert.Equal(GamePublic.GameState.GameOver, GamePublic.currentState);
		Assert.Equal(150, GamePublic.getCoins());
		Assert.Equal("150", Text(O + "/MoneyEarner"));
		Assert.Equal("0", Text(O + "/Expenses"));
		Assert.Equal("150", Text(O + "/BestProfit"));
		Assert.Equal(1, Load<int>("totalStar101"));
		Assert.True(Load<bool>("lastDayUnlock111"));
		Assert.Equal(new[] { "WorldScene/star", "WorldScene/star-none", "WorldScene/star-none" },
			new[] { 1, 2, 3 }.Select(i => Get<UITexture>(O + "/Star" + i).mainTexture.name));
		Assert.Contains("Analytics event: Finish day1 Level 1", Log);
	}

	[Theory]
	[InlineData(25, 2, "WorldScene/star WorldScene/star WorldScene/star-none")]
	[InlineData(35, 3, "WorldScene/star WorldScene/star WorldScene/star")]
	public void StarsAndBestProfitFollowTheDishes(int dishes, int stars, string textures)
	{
		// With a best profit of 300 saved, 25 dishes earn 250 and keep 300 with two stars, while
		// 35 earn 350, which replaces it, with three stars.
		Save("bestProfit10", 300);
		Washing();
		EndDay(dishes);
		const string O = P + "/GameOverPrefab(Clone)";
		Assert.Equal(stars, Load<int>("totalStar10"));
		Assert.Equal(textures, string.Join(" ", new[] { 1, 2, 3 }.Select(i => Get<UITexture>(O + "/Star" + i).mainTexture.name)));
		Assert.Equal(System.Math.Max(300, dishes * 10), Load<int>("bestProfit10"));
		Assert.Equal(System.Math.Max(300, dishes * 10).ToString(), Text(O + "/BestProfit"));
	}

	[Fact]
	public void EndScreensLeadOn()
	{
		const string O = P + "/GameOverPrefab(Clone)";
		Washing();
		EndDay(20);
		// Next opens the restaurant panel on the end screen; opening it again adds a second one
		// rather than reusing the first.
		Click(O + "/Next");
		Assert.NotNull(Find(O + "/MyRestaurantPanel(Clone)"));
		GamePublic.openPowerPanel();
		GamePublic.openMyRestPanel();
		Host.Run(0.2f);
		Assert.NotNull(Find(O + "/PowerPanel(Clone)"));
		Assert.Equal(2, Find(O).transform.Cast<Transform>().Count(t => t.name == "MyRestaurantPanel(Clone)"));
		// After a win at the default day Restart loads GamePlay; at day 5 it reloads Washing.
		Click(O + "/Restart");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		GamePublic.current_level = 5;
		Washing();
		// Washing no dishes loses the day: no star or unlock is saved and the GameWrong popup
		// offers Retry and Menu.
		EndDay(0);
		Assert.False(Saved("totalStar14") || Saved("lastDayUnlock15"));
		Click(P + "/GameWrong(Clone)/Retry");
		Assert.Equal("Washing", Application.loadedLevelName);
		Begin();
		// Losing sets both volumes back to 1 even when they were muted.
		NGUITools.soundVolume = AudioListener.volume = 0;
		EndDay(0);
		Assert.Equal(1, NGUITools.soundVolume);
		Assert.Equal(1, AudioListener.volume);
		Click(P + "/GameWrong(Clone)/Menu");
		Assert.Equal("WorldScene", Application.loadedLevelName);
		Washing();
		EndDay(20);
		Click(O + "/Restart");
		Assert.Equal("Washing", Application.loadedLevelName);
		Begin();
		EndDay(20);
		Click(O + "/Menu");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(4, 5, "Washing")]
	[InlineData(5, 6, "GamePlay")]
	[InlineData(9, 9, "WorldScene")]
	public void NextDayMovesOnAndWashesOnDayFive(int day, int next, string scene)
	{
		// nextDay raises the level and loads the next scene: day 4 goes on to the washing day 5,
		// day 5 to GamePlay, and day 9 stays at 9 and returns to the world map.
		Start("GamePlay");
		GamePublic.current_level = day;
		GamePublic.nextDay();
		Host.Run(0.1f);
		Assert.Equal(next, GamePublic.current_level);
		Assert.Equal(scene, Application.loadedLevelName);
	}
}
