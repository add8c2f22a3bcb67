/*
 * Drives the GamePlay scene through the shared harness to check when customers arrive, how many
 * can be seated, how an order runs from reading the menu to eating or leaving angry, what a served
 * order pays, and how the drink machine and gameplay popups behave. RunUntil advances the
 * simulated clock one Host.Step at a time until a condition holds, and Order builds on it to bring
 * the first customer to the point where it has ordered. Assertions read static counters of
 * PlayGameController and GamePublic, which the harness resets before each test, so every test
 * starts from zero customers and stars.
 */
using System;
using UnityEngine;
using Xunit;
using State = MyCharacterController.CharacterState;

public class GamePlayTests : GameTest
{
	/// <summary>
	/// The condition is checked before each step, so one that already holds costs no simulated
	/// time; t counts simulated seconds, and the assert fails with "timed out" as soon as t reaches
	/// the budget without the condition holding, so the budget allows about seconds / Host.Step
	/// steps.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; !done(); t += Host.Step)
		{
			Assert.True(t < seconds, "timed out");
			Host.Run(Host.Step);
		}
	}

	/// <summary>
	/// Get returns null when nothing has that path, so callers can test the result for truth before
	/// touching its members; with several clones present, this is whichever one GameObject.Find
	/// returns.
	/// </summary>
	static MyCharacterController Customer() { return Get<MyCharacterController>(P + "/Customer(Clone)"); }

	/// <summary>The first customer walks in, is tapped, reads the menu and orders.</summary>
	static MyCharacterController Order()
	{
		Start("GamePlay");
		// Customer() is tested first so that bubble is never read before the customer exists.
		RunUntil(() => Customer() && Customer().bubble, 30);
		Host.Tap(P + "/Customer(Clone)");
		// CharacterWaiting1 is the state reached after the menu has been read and the order is
		// shown.
		RunUntil(() => Customer().currentState == State.CharacterWaiting1, 3);
		return Customer();
	}

	[Fact]
	public void CustomersArriveOnTheTimerAndTheFirstParisDayStopsAtTwo()
	{
		// After 19 s no one has come and after 21 s one customer has, so the first arrival falls
		// between those two times.
		Start("GamePlay", 19);
		Assert.Equal(0, PlayGameController.totalPerson);
		Host.Run(2);
		Assert.Equal(1, PlayGameController.totalPerson);
		// Setting the state directly pauses the game without opening any popup; 30 paused seconds
		// bring no second customer, so the arrival timer does not run during a pause.
		GamePublic.currentState = GamePublic.GameState.GamePause;
		Host.Run(30);
		Assert.Equal(1, PlayGameController.totalPerson);
		Get<PlayGameController>(P + "/PlayGameController").GameResume();
		Host.Run(20);
		Assert.Equal(2, PlayGameController.totalPerson);
		// The PlayGameController object still exists here, so a null result means it no longer
		// carries an AddPersonController and no further arrivals are scheduled.
		Assert.Null(Get<AddPersonController>(P + "/PlayGameController"));
	}

	[Theory]
	[InlineData(1, 3, false, 12f)]
	[InlineData(1, 0, true, 18f)]
	[InlineData(2, 5, false, 7f)]
	public void FirstArrivalFollowsTheCityAndDayTables(int city, int day, bool fasterCustomers, float seconds)
	{
		// City and day are set before Start because the timer's first delay is chosen when the
		// scene sets up.
		GamePublic.current_city = city;
		GamePublic.current_level = day;
		// The key is built from the city, for example "unlockPower1type4" for city 1.
		if (fasterCustomers) Save("unlockPower" + city + "type4", true);
		// Only one Host.Step runs, so timeLeft has already ticked once; adding the step back
		// recovers the starting delay, for example 12 s on day 3 of city 1, compared to 3
		// decimals.
		Start("GamePlay", Host.Step);
		Assert.Equal(seconds, Get<AddPersonController>(P + "/PlayGameController").timeLeft + Host.Step, 3);
	}

	[Fact]
	public void SpotsFillUpToFourAndFreeWhenACustomerLeaves()
	{
		Start("GamePlay");
		var game = Get<PlayGameController>(P + "/PlayGameController");
		// Five customers are requested but only four spots exist, so the fifth is neither seated
		// nor counted in totalPerson.
		for (int i = 0; i < 5; i++) game.addPersonRandom(0);
		Host.Run(0.1f);
		Transform panel = Find(P).transform;
		// Counts only direct children of the panel that carry a MyCharacterController.
		Func<int> seated = () => { int n = 0; foreach (Transform t in panel) if (t.GetComponent<MyCharacterController>()) n++; return n; };
		Assert.Equal(4, seated());
		Assert.Equal(4, PlayGameController.totalPerson);
		// Removing one customer frees its spot, so after 0.1 s the next request seats a new one:
		// four seated again while the total count reaches five.
		Customer().removeCharacter();
		Host.Run(0.1f);
		game.addPersonRandom(0);
		Assert.Equal(4, seated());
		Assert.Equal(5, PlayGameController.totalPerson);
	}

	[Fact]
	public void UnservedCustomerOrdersGrowsAngryAndLeaves()
	{
		// Starting at 20.5 s lands just after the first arrival found above, with the customer
		// placed at x 705 before it walks in.
		Start("GamePlay", 20.5f);
		MyCharacterController c = Customer();
		Assert.True(c.isFirst);
		Assert.Equal(705f, c.transform.localPosition.x);
		RunUntil(() => c.currentState == State.CharacterWalking, 4);
		RunUntil(() => c.currentState == State.CharacterWaiting, 4);
		// Once waiting, the customer stands exactly at the x that getPosCharacter gives for its
		// assigned spot.
		Assert.Equal(c.getPosCharacter(c.characterPos).x, c.transform.localPosition.x);
		Host.Tap(P + "/Customer(Clone)");
		Assert.Equal(State.CharacterReadMenu, c.currentState);
		RunUntil(() => c.currentState == State.CharacterWaiting1, 3);
		Assert.Equal(c.bubble.transform, c.foodRequest.transform.parent);
		UIProgressBar bar = c.bubble.transform.FindChild("HappyBar").GetComponent<UIProgressBar>();
		// Left unserved, patience runs down: Angry1 within 11 s with the happy bar below 0.9 and
		// the unhappy texture, then Angry2, then the object is destroyed, which Unity's overloaded
		// bool test reports as false.
		RunUntil(() => c.currentState == State.CharacterAngry1, 11);
		Assert.True(bar.value < 0.9f);
		Assert.Equal("Game Play/happybar_unhappy", bar.transform.FindChild("Foreground").GetComponent<UITexture>().mainTexture.name);
		RunUntil(() => c.currentState == State.CharacterAngry2, 13);
		RunUntil(() => !c, 18);
	}

	[Theory]
	[InlineData(0, 6, 3, "Tip100")]
	[InlineData(13.5f, 3, 2, "Tip20")] // served 15.5 s after arrival
	[InlineData(34, 0, 1, null)]
	public void ServedOrderPaysByDishAndTimeAndTheCustomerLeavesHappy(float wait, int tip, int stars, string tipLabel)
	{
		// Saving lb1 as the newest larger bowl makes the ordered dish use the lb1 display sprite.
		Save("newestLargerBowl", "lb1");
		MyCharacterController c = Order();
		Assert.Equal("BatLon", c.foodRequest.tag);
		Assert.Equal("Game Play/lb1_display_1", c.foodRequest.GetComponent<UI2DSprite>().sprite2D.name);
		// The drink pays 3 coins if served before 30 s and 2 after; the dish then pays 12 plus a
		// tip that falls with the wait: 0 s gives 6 coins, 3 stars and Tip100, 13.5 s gives 3
		// coins, 2 stars and Tip20, 34 s gives none and 1 star.
		Host.Run(wait);
		long coins = GamePublic.getCoins();
		c.removeDrinkRequest();
		Assert.Equal(coins + (wait < 30 ? 3 : 2), GamePublic.getCoins());
		c.updateEat();
		Host.Run(Host.Step);
		Assert.Equal(coins + (wait < 30 ? 3 : 2) + 12 + tip, GamePublic.getCoins());
		Assert.Equal(stars, PlayGameController.totalStar);
		Assert.NotNull(Find(P + "/Customer(Clone)/DollarBonusPrefab(Clone)"));
		// With a null label the path ends in "/(Clone)", which matches no object, so the check
		// expects no tip effect in that case and one in the others.
		Assert.Equal(tipLabel != null, Find(P + "/Customer(Clone)/" + tipLabel + "(Clone)") != null);
		// Unity's == treats a destroyed object as null, which a plain reference check would not.
		Assert.True(c.bubble == null);
		RunUntil(() => c.currentState == State.CharacterHappyly, 5);
		RunUntil(() => !c, 4);
	}

	[Fact]
	public void DrinkMachineBrewsUpToThreeInTurn()
	{
		Start("GamePlay");
		// Four clicks queue only three brews, so the queue is capped at three.
		for (int i = 0; i < 4; i++) Host.Click(P + "/DrinkMachine");
		ItemManager machine = Get<ItemManager>(P + "/DrinkMachine");
		Assert.Equal(3, machine.numOrderItem);
		// Half the first brew is done after 0.75 s, so one drink takes about 1.5 s; three in turn
		// finish within the 4.65 s run in total, leaving an empty queue.
		Host.Run(0.75f);
		Assert.Equal(0.5f, machine.progressBar.value, 1);
		Host.Run(0.8f);
		Assert.Equal("1", Text(P + "/DrinkMachine/countLabel"));
		Host.Run(3.1f);
		Assert.Equal("3", Text(P + "/DrinkMachine/countLabel"));
		Assert.Equal(0, machine.numOrderItem);
		// updateNumitem(0) empties the stock so one more click can queue a brew; after
		// setDisableItem, a further click and two seconds still leave exactly one order queued and
		// remove the count label.
		machine.updateNumitem(0);
		Host.Click(P + "/DrinkMachine");
		machine.setDisableItem();
		Click(P + "/DrinkMachine", 2);
		Assert.Equal(1, machine.numOrderItem);
		Assert.Null(Find(P + "/DrinkMachine/countLabel"));
	}

	[Fact]
	public void PowerUpOfferPausesUntilClosed()
	{
		Start("GamePlay");
		// The restock button pauses the game and opens a confirm popup priced at 2; closing the
		// popup removes it and resumes.
		Click(P + "/BtnRestock");
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		Assert.Equal("Restock all your food ingredients.", Text(P + "/ConfirmPopupGameplay(Clone)/LabelName"));
		Assert.Equal("2", Text(P + "/ConfirmPopupGameplay(Clone)/LabelPrice"));
		Click(P + "/ConfirmPopupGameplay(Clone)/Close");
		Assert.Null(Find(P + "/ConfirmPopupGameplay(Clone)"));
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
	}

	[Fact]
	public void DoneTrainingPopupShowsTheBalance()
	{
		Start("GamePlay");
		// The coin and gem counts are written into one sentence on the popup's label.
		GamePublic.showDoneTrainingPopup(120, 3);
		Assert.Equal("You have:120 coins and 3 gems.", Text(P + "/DoneTrainingPopup(Clone)/LableCoins"));
	}
}
