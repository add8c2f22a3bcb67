/*
 * Builds every scene in code: Register maps six scene names to builder methods, and
 * Engine.LoadScene runs the one asked for. Each builder starts with Panel, which gives the UI
 * Root/Camera/Panel chain. It then hangs named objects under that chain through Obj, adds the
 * game's scripts with AddComponent and fills their fields with the objects it has just made.
 * Buttons get an onClick callback into those scripts. Objects made with active set to false, such
 * as popups and dialogs, start hidden; a sibling button's lambda or the scripts show them. The
 * names build the slash paths that Host resolves with GameObject.Find, such as "UI
 * Root/Camera/Panel/Back".
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code with only the objects that their scripts find by name, are handed in
/// fields or that the player clicks.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The key must match the scene argument exactly, because Host.Start hands it unchanged to
		// Engine.LoadScene.
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("ProfileScene", ProfileScene);
		Engine.RegisterScene("ChooseCharacter", ChooseCharacter);
		Engine.RegisterScene("WorldScene", WorldScene);
		Engine.RegisterScene("GamePlay", GamePlay);
		Engine.RegisterScene("Washing", Washing);
	}

	static void Menu()
	{
		GameObject panel = Panel();
		// Menu starts inactive, and the buttons added below inherit that state through their
		// parent.
		GameObject menu = Obj("Menu", panel, false);
		MenuController mc = menu.AddComponent<MenuController>();
		BuyContainer(menu);
		Button(menu, "removeAds", mc.removeAds);
		Button(menu, "restore", mc.restoreIAP);
		Button(menu, "Continue", mc.continueGame);
		Button(menu, "NewGame", mc.newGames);
		Button(menu, "Profile", mc.OpenProfile);
		Button(menu, "Share", mc.shareFB);
		Button(menu, "Rate", mc.ratingGame);
		Button(menu, "Shop", mc.gotoShop);
		Button(menu, "Video", mc.viewVideo);
		GameObject music = Obj("musicButton", menu);
		music.AddComponent<AudioSource>();
		BackgroundMusicManager bm = music.AddComponent<BackgroundMusicManager>();
		bm.texture = music.AddComponent<UITexture>();
		Click(music, bm.toggleMusicStage);
		GameObject pack = Obj("StartedPack", menu, false);
		StartedPackController spc = pack.AddComponent<StartedPackController>();
		Button(pack, "Buy", spc.BuyStarted);
		Button(pack, "Close", spc.ClosedStarted);
		// The pack dialog is hidden until this lambda activates it; its own Close runs
		// ClosedStarted instead.
		Button(menu, "StarterPack", () => pack.SetActive(true));
		// This object sits outside UI Root as a second root object, and its menuController field
		// holds the Menu object, not the MenuController component.
		Obj("RattingDownloadObject").AddComponent<RattingDownloadObject>().menuController = menu;
		GameObject plugins = Obj("Plugins");
		plugins.AddComponent<FacebookHelper>();
		plugins.AddComponent<UnityAnalyticsIntegration>();
	}

	static void ProfileScene()
	{
		GameObject panel = Panel();
		ProfileController pc = Obj("ProfileController", panel).AddComponent<ProfileController>();
		// The array has exactly three slots, filled in order by the loop as Profile1 to Profile3.
		pc.profiles = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// All three cards share the selectProfile callback. The handler can tell them apart
			// only through UIButton.current, which Host.Click sets to the clicked card's button.
			GameObject card = Click(Obj("Profile" + (i + 1), panel), pc.selectProfile);
			foreach (string label in new[] { "GoldLabel", "GemsLabel", "StarLabel", "ChapterLabel" }) Label(card, label);
			pc.profiles[i] = card;
		}
		Button(panel, "Back", pc.backToMenu);
	}

	static void ChooseCharacter()
	{
		GameObject panel = Panel();
		ChooseCharacter cc = Obj("ChooseCharacter", panel).AddComponent<ChooseCharacter>();
		cc.characterSelect = 1;
		cc.blurBackground = Obj("Blur", panel);
		// Girl and Boy share toggleCharacter in the same way, and characterSelect starts at 1
		// before either is clicked.
		cc.character1 = Click(Obj("Girl", panel), cc.toggleCharacter);
		cc.character2 = Click(Obj("Boy", panel), cc.toggleCharacter);
		foreach (GameObject card in new[] { cc.character1, cc.character2 }) Obj("Background", card).AddComponent<UISprite>();
		// Both cards have children named Select and Message, so a path must go through the card,
		// as in "Girl/Select".
		cc.select1 = Obj("Select", cc.character1);
		cc.message1 = Obj("Message", cc.character1);
		cc.select2 = Obj("Select", cc.character2);
		cc.message2 = Obj("Message", cc.character2);
		Button(panel, "Play", cc.goToGamePlay);
		Button(panel, "Back", cc.backToPrevScene);
	}

	static void WorldScene()
	{
		GameObject panel = Panel();
		BuyContainer(panel);
		Obj("ShopItem", panel).AddComponent<UITexture>();
		Obj("Instruction", panel);
		// Only the cities are children of this object, and that is the set
		// WorldSceneController.updateState walks.
		GameObject world = Obj("WorldSceneController", panel);
		world.AddComponent<WorldSceneController>();
		for (int i = 1; i <= 4; i++)
		{
			CityItemManager city = Obj("City" + i, world).AddComponent<CityItemManager>();
			// cityID is the text form of the loop index, "1" to "4", which GamePublic.isActiveCity
			// receives.
			city.cityID = i + "";
			StagePanelController stage = Obj("StagePanel" + i, panel, false).AddComponent<StagePanelController>();
			stage.stageLevel = i;
			stage.stageGrid = Obj("Grid", stage.gameObject);
			stage.stageGrid.AddComponent<UIGrid>();
			stage.totalStarLabel = Label(stage.gameObject, "TotalStar");
			stage.shopItem = Obj("ShopTexture", stage.gameObject).AddComponent<UITexture>();
			stage.scrollbar = Obj("ScrollBar", stage.gameObject);
			stage.scrollbar.AddComponent<UIScrollBar>();
			Button(stage.gameObject, "Close", stage.toggleDialog);
			// Clicking the city and clicking the panel's own Close both run toggleDialog.
			Click(city.gameObject, stage.toggleDialog);
			// City 1 gets no unlock dialog. From 2 on, the price grows with the index: for i = 3,
			// coin is 500 × 2 = 1000 and gem is 5 × 2 = 10.
			if (i == 1) continue;
			GameObject unlock = Obj("UnlockLevel" + i, panel, false);
			UnlockLevelController ulc = unlock.AddComponent<UnlockLevelController>();
			ulc.level = i;
			ulc.coin = 500 * (i - 1);
			ulc.gem = 5 * (i - 1);
			// Button returns the UIButton, so the texture lands on the same UnlockButton object.
			Button(unlock, "UnlockButton", ulc.unlockThisLevel).gameObject.AddComponent<UITexture>();
			Button(unlock, "Close", ulc.closeDialog);
			Button(panel, "Unlock" + i, () => unlock.SetActive(true));
		}
		// The ShopButtonManager lives on a separate Shop object; the ShopButton only calls into
		// it.
		Button(panel, "ShopButton", Obj("Shop", panel).AddComponent<ShopButtonManager>().openShopPanel);
		Button(panel, "MyRestaurantButton", Obj("MyRestaurant", panel).AddComponent<MyRestaurantButtonManager>().openMyRestaurant);
		GameObject buyPower = Obj("BuyPower", panel, false);
		BuyPowerController bpc = buyPower.AddComponent<BuyPowerController>();
		Button(buyPower, "Gems", bpc.openGemsPanel);
		Button(buyPower, "Close", bpc.closeDialog);
		Button(panel, "BuyPowerButton", () => buyPower.SetActive(true));
	}

	static void GamePlay()
	{
		// PlayGameController parents each new customer to "UI Root/Camera/Panel", so this panel
		// must exist before any customer arrives.
		GameObject panel = Panel();
		BuyContainer(panel);
		GameObject controller = Obj("PlayGameController", panel);
		controller.AddComponent<PlayGameController>();
		controller.AddComponent<AddPersonController>();
		GameObject drinks = Obj("DrinkMachine", panel);
		Click(drinks, drinks.AddComponent<ItemManager>().BuyItem);
		Obj("Progress Bar", drinks).AddComponent<UIProgressBar>();
		Label(drinks, "countLabel");
		ConfirmPopupControler powers = Obj("PowerUps", panel).AddComponent<ConfirmPopupControler>();
		// Each iteration gets its own button variable, so each lambda passes its own button to the
		// shared popup controller.
		foreach (string name in new[] { "BtnFreeeze", "BtnRestock", "FastMaker" })
		{
			GameObject button = Obj(name, panel);
			Click(button, () => powers.showConfirmtionPopup(button));
		}
		GameObject overGems = Obj("PopupOverGems", panel, false);
		PopupOverGems pog = overGems.AddComponent<PopupOverGems>();
		Button(overGems, "Close", pog.ClosedPopup);
		Button(overGems, "Gems", pog.showGems);
		Button(panel, "FreeGems", () => overGems.SetActive(true));
		GameObject free = Obj("PopUpCoinGemFree", panel, false);
		PopUpCoinGemFree pcg = free.AddComponent<PopUpCoinGemFree>();
		// lbl receives the label's GameObject, not the UILabel component.
		pcg.lbl = Label(free, "Message").gameObject;
		Button(free, "Close", pcg.Closed);
		Button(panel, "FreeCoins", () => free.SetActive(true));
	}

	static void Washing()
	{
		GameObject panel = Panel();
		BuyContainer(panel);
		Obj("ShopItem", panel).AddComponent<UITexture>();
		WashingController wc = Obj("WashingController", panel).AddComponent<WashingController>();
		// Widget gives these objects a position and size, so
		// NGUIMath.CalculateAbsoluteWidgetBounds yields a centre for Host.Tap and Host.Drag.
		// batdiaban is centred at (-400, -150), the Sink at the origin and the Rack at (400, 0).
		wc.batdiaban = Widget(panel, "batdiaban", -400, -150, 200, 200);
		wc.containerWash = Widget(panel, "Sink", 0, 0, 300, 300);
		wc.containerComplete = Widget(panel, "Rack", 400, 0, 300, 300);
		wc.DiaContainer = Obj("DiaContainer", wc.containerComplete);
		wc.BattoContainer = Obj("BattoContainer", wc.containerComplete);
		wc.BatnhoContainer = Obj("BatnhoContainer", wc.containerComplete);
		wc.voinuoc_normal = Obj("CleanWater", wc.containerWash);
		// The clean water starts shown and the dirty water hidden.
		wc.voinuoc_wash = Obj("DirtyWater", wc.containerWash, false);
		// panelSelect and panelWash refer to the same object.
		wc.panelSelect = wc.panelWash = Obj("PanelSelect", panel);
		wc.timeLabel = Label(panel, "timeLabel");
		wc.counterLabel = Label(panel, "counterLabel");
		wc.questLabel = Label(panel, "questLabel");
		// Both help pages start hidden, and a click on either one runs nextHelp.
		wc.help1 = Click(Obj("help1", panel, false), wc.nextHelp);
		wc.help2 = Click(Obj("help2", panel, false), wc.nextHelp);
		Button(panel, "PauseButton", wc.showPauseMenu);
	}

	/// <summary>UI Root/Camera/Panel, the UI's parent in every scene.</summary>
	static GameObject Panel()
	{
		// Every builder calls this, so each scene gets its own root chain.
		GameObject root = Obj("UI Root");
		root.AddComponent<UIRoot>();
		GameObject camera = Obj("Camera", root);
		camera.AddComponent<UICamera>();
		GameObject panel = Obj("Panel", camera);
		panel.AddComponent<UIPanel>();
		return panel;
	}

	static void BuyContainer(GameObject parent)
	{
		GameObject container = Obj("BuyContainer", parent);
		container.tag = "BuyContainer";
		BuyContainerManager bcm = container.AddComponent<BuyContainerManager>();
		bcm.coinsLabel = Label(container, "Coins");
		bcm.gemsLabel = Label(container, "Gems");
		GameObject addCoins = Obj("AddCoins", container);
		// The AddCoins click runs showCoin on the CoinPanelManager added to that same object.
		Click(addCoins, addCoins.AddComponent<CoinPanelManager>().showCoin);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		// A null parent leaves the object at the root, as RattingDownloadObject and Plugins are.
		if (parent != null) g.transform.parent = parent.transform;
		// Children added later stay active themselves, yet are inactive in the hierarchy under a
		// hidden parent, so GameObject.Find and the widget bounds skip them.
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// x and y are local to the parent. Width and height are scaled by lossyScale when the bounds
	/// are computed.
	/// </summary>
	static GameObject Widget(GameObject parent, string name, float x, float y, int width, int height)
	{
		GameObject g = Obj(name, parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		UIWidget w = g.AddComponent<UIWidget>();
		w.width = width;
		w.height = height;
		return g;
	}

	/// <summary>
	/// The UILabel is returned so it can go straight into typed fields, and Host.Tree prints its
	/// text.
	/// </summary>
	static UILabel Label(GameObject parent, string name) { return Obj(name, parent).AddComponent<UILabel>(); }

	/// <summary>
	/// Returns the GameObject so a call can be chained into a field assignment, as with help1 and
	/// help2.
	/// </summary>
	static GameObject Click(GameObject g, EventDelegate.Callback onClick)
	{
		EventDelegate.Add(g.AddComponent<UIButton>().onClick, onClick);
		return g;
	}

	/// <summary>
	/// On a freshly made object, GetComponent finds the single UIButton that Click added.
	/// </summary>
	static UIButton Button(GameObject parent, string name, EventDelegate.Callback onClick)
	{
		return Click(Obj(name, parent), onClick).GetComponent<UIButton>();
	}
}
