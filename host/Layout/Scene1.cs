// The main scene: menu panels, settings, puzzle packs and pages, HUD, summary, solve, purchases, ads, tutorial.
using System;
using System.Linq;
using AnimationOrTween;
using UnityEngine;

static class Scene1
{
	// Hidden panels wait here and slide to their parent's origin, where MainMenuExit takes them as shown.
	static readonly Vector3 Away = new Vector3(0f, 1600f, 0f);
	/// <summary>
	/// The camera's orthographic size is half of 800, which is 400. With a screen 800 pixels tall,
	/// one world unit is one pixel.
	/// </summary>
	static readonly Vector3 ScreenSize = new Vector3(480f, 800f, 1f);
	/// <summary>
	/// Panel, Splash and every helper that parents to this field read it, so Build must set it
	/// before the first of those calls. Each later Build overwrites it.
	/// </summary>
	static GameObject parent;

	public static void Build()
	{
		Common.Build();
		// The pop-up label holder is hidden at launch only in this scene.
		B.Add<HideLabelVexAtLaunch>(Common.LabelVexHolder);
		B.Go("MainMenu_BG");

		// NGUI root, far from the board; its camera looks along +Z and one unit is one pixel
		var home = Ui("nGUIHome", null, typeof(PopupCheck), typeof(SetSleepTimeout), typeof(MenuFpsCounter), typeof(FPSCounterZ));
		// At x 1000 the menu tree is far from the board at x -7.74.
		home.transform.position = new Vector3(1000f, 0f, 0f);
		var cam = Ui("Camera", Ui("nGUI", home));
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		B.Add<Camera>(cam, "orthographic", true, "orthographicSize", ScreenSize.y / 2f, "depth", 1f);
		var anchor = Ui("Anchor", cam);
		// The camera sits 10 units back, and the anchor 10 units forward from it, so the anchor
		// lies back on the nGUI plane.
		anchor.transform.localPosition = new Vector3(0f, 0f, 10f);
		parent = Ui("Panel (Parent)", anchor);

		// Panels (ButtonEvents.MenuSetup hides the first fifteen; group 2 is the purchase back buttons' return)
		var about = Panel("Panel (About)");
		var instructions = Panel("Panel (Instructions)");
		var settings = Panel("Panel (Settings)");
		var quality = Panel("Panel (Visual Quality Settings)");
		// Two group numbers give this panel two TweenPosition components, one for group 0 and one
		// for group 2.
		var packs = Panel("Panel (Puzzle Packs)", 0, 2);
		var pages = Enumerable.Range(1, 4).Select(p => Panel("Panel (Puzzle Starter " + p + ")")).ToArray();
		var pause = Panel("Panel (Pause)");
		var pauseHelp = Panel("Panel (Instructions Pause Menu)");
		var solve = Panel("Panel (Solve)", 0, 2);
		var summary = Panel("Panel (Game Summary)");
		var buyPacks = Panel("Panel (Purchases 1)");
		var buySolves = Panel("Panel (Purchases Solves)");
		var mainMenu = Panel("Panel (Main Menu)", 0, 2);
		var hud = Panel("Panel (HUD)");
		// The splashes are tagged, parked away and sized to the screen. They have no tween.
		var splash = Splash("Panel (Splash)");
		Label("Label Top", splash, "LOADING");
		Label("Label Bottom", splash, "PLEASE WAIT");
		var splash2 = Splash("Panel (Splash 2)");
		Label("Label", Ui("Button", splash2), "LOADING");
		Ui("Sprite (Rotate)", splash2, typeof(UISprite));
		// The pause-ad and purchase-process panels are parked away without tweens.
		var pauseAd = Ui("Panel (Pause Ad)", parent);
		pauseAd.transform.localPosition = Away;
		var process = Ui("Panel (Purchase Process)", parent);
		process.transform.localPosition = Away;
		Label("Label", process, "Please Wait");
		B.Add<SplashPurchaseHide>(Ui("Button (Back)", process, typeof(DeactivatePurchaseManager)), "splashPanel", process.transform);
		// This one material object is shared by MenuLoad and VisualQualityTranslucentMenu.
		var simple = new Material { name = "MenuBGSimple" };

		// Purchases and ads
		var manager = B.Go("PurchaseManager");
		var listener = B.Go("AndroidEventListener", manager, typeof(AndroidEventListener));
		// The billing child is created inactive before its component is added. Unity does not run
		// Awake on an inactive object, so it stays idle until something activates it.
		var billing = B.Go("IABAndroidManager", manager, null, 0, false);
		billing.AddComponent<IABAndroidManager>();
		B.Add<AndroidPurchaseManager>(manager, "androidBilling", billing, "androidEventListener", listener, "purchaseProcessPanel", process);
		var samsungProcess = Ui("Panel (Samsung Purchase Process)", parent);
		samsungProcess.transform.localPosition = Away;
		Label("Label", samsungProcess, "Please Wait");
		B.Add<SplashPurchaseHide>(Ui("Button", samsungProcess), "splashPanel", samsungProcess.transform);
		var samsung = B.Go("SamsungPurchaseManagerPlugin");
		var samsungBilling = B.Go("IAPSamsungManager", samsung, null, 0, false);
		samsungBilling.AddComponent<IAPSamsungManager>();
		B.Add<SamsungPurchaseManager>(samsung, "samsungBilling", samsungBilling, "purchaseProcessPanel", samsungProcess);
		var moPub = B.Go("MoPub");
		B.Add<MoPubController>(moPub, "mopubTools", B.Go("MoPubTools", moPub, null, 0, false));

		// Main menu
		Ui("Background Panel", mainMenu, typeof(MeshRenderer));
		var play = Ui("Button (Play)", mainMenu);
		// With deactivate false, the main menu slides away but stays active.
		Open(play, mainMenu, packs, false);
		var toSettings = Ui("Button (Settings)", mainMenu);
		Open(toSettings, mainMenu, settings, false);
		// One button can carry several UIButtonMessage components. Here it sends both refresh
		// messages before the settings panel opens.
		Msg(toSettings, parent, "SetSelectionModeToggle");
		Msg(toSettings, parent, "SetColourModeToggle");
		Label("Label", toSettings, "Settings");
		B.Add<UIButtonScaleLoop>(toSettings, "parentPanel", mainMenu.transform);
		toSettings.AddComponent<FlashSettingsBlock>();
		Open(Ui("Button (About)", mainMenu), mainMenu, about, false);
		Open(Ui("Button (Instructions)", mainMenu), mainMenu, instructions, false);
		Open(Store(Ui("Button (Store)", mainMenu), mainMenu), mainMenu, buyPacks, false);
		B.Add<MenuLoadLevel>(Ui("Button (Puzzle Creator)", mainMenu), "levelName", "PuzzleCreator");

		// About and instructions
		Back(about, mainMenu);
		Label("Label (Version)", about).gameObject.AddComponent<VersionDisplay>();
		B.Add<RateUs>(Ui("Button (Rate Us)", about), "feedBack", RateUs.FeedbackType.RateUs);
		B.Add<RateUs>(Ui("Button (Feedback)", about), "feedBack", RateUs.FeedbackType.SendFeedBack);
		Back(instructions, mainMenu);

		// Settings
		Back(settings, mainMenu);
		var mode = Ui("Selection Mode", settings);
		// Both checkboxes share mode as their radio root, so checking one clears the other. Tap
		// starts checked.
		Check("Checkbox (Draw)", mode, false, mode.transform, parent, "UpdateSelectionModeToggle");
		Check("Checkbox (Tap)", mode, true, mode.transform, parent, "UpdateSelectionModeToggle");
		B.Add<ToolTipShow>(Ui("Button (Help)", mode), "functionName", "TooltipBlockSelection_Help");
		var colour = Ui("Colour Mode", settings);
		// With a null radio root, Alternate toggles on its own.
		Check("Checkbox (Alternate)", colour, false, null, parent, "UpdateColourModeToggle");
		B.Add<ToolTipShow>(Ui("Button (Help)", colour), "functionName", "OtherSettings_Help");
		Check("Checkbox (Sound)", settings, true).gameObject.AddComponent<SoundToggle>();
		var video = Ui("Video Settings", settings);
		// Low starts checked, and the three boxes are exclusive under the video root.
		foreach (var v in new[] { "Low", "Mid", "High" }) Check("Checkbox (" + v + ")", video, v == "Low", video.transform);
		video.AddComponent<VideoSettings>();
		var toQuality = Ui("Button (Visual Quality)", settings);
		Open(toQuality, settings, quality);
		Label("Label", toQuality, "Set Visual Quality");
		B.Add<UIButtonScaleLoop>(toQuality, "parentPanel", settings.transform);
		toQuality.AddComponent<FlashVisualSettingsBlock>();
		B.Add<ToolTipShow>(Ui("Button (FPS Help)", settings), "functionName", "TooltipSettings");
		Ui("Background Panel", settings, typeof(MeshRenderer));

		// Visual quality settings
		Back(quality, settings);
		var level = Ui("Quality Level", quality);
		foreach (var q in new[] { "Awsome", "High", "Medium", "Worst" })
			Check("Checkbox (" + q + ")", level, false, level.transform).gameObject.AddComponent<VisualQualitySetting>();
		Check("Checkbox (Background)", quality, true).gameObject.AddComponent<VisualQualityBGSetting>();
		// The path is found in the tree that Common.Build made under LabelVexHolder. If it is
		// missing, the field gets null.
		B.Add<VisualQualityTranslucentMenu>(Check("Checkbox (Translucent Menu)", quality, true).gameObject,
			"panelParent", parent.transform, "panelHUD", hud.transform, "panelTextPopup", Common.LabelVexHolder.transform.Find("Label Offset/Panel"),
			"menuBG", new Material { name = "MenuBG" }, "menuBGSimple", simple);
		Label("Label (FPS)", quality).gameObject.AddComponent<MenuFPSDisplay>();

		// Puzzle packs: a child whose name holds "Pack" must be "Button (Pack N)" (PuzzlePacksSetButtons)
		var packNames = Enum.GetNames(typeof(SetupPuzzlePacksGlobal.PuzzlePackName));
		B.Add<PuzzlePacksSetButtons>(packs, "panel", PuzzlePacksSetButtons.PanelType.PuzzlePack);
		Back(packs, mainMenu);
		Open(Store(Ui("Button (Store)", packs), packs), packs, buyPacks);
		// The buttons are numbered 1 to the number of pack names, and each opens page 1. Packs
		// from 4 onward also get Purchase. Underscores in the names show as spaces.
		for (int i = 1; i <= packNames.Length; i++)
		{
			var pack = Ui("Button (Pack " + i + ")", packs, typeof(UIButton));
			pack.tag = "Menu Button";
			B.Add<StartPuzzlePack>(pack, "puzzlePackName", packNames[i - 1]);
			Open(pack, packs, pages[0]);
			if (i > 3) B.Add<Purchase>(pack, "puzzlePackName", packNames[i - 1]);
			Label("Label", pack, packNames[i - 1].Replace("_", " "));
			Label("Label Buy", pack);
			Ui("Background", pack, typeof(UISlicedSprite));
		}
		// The list item has no parent and is turned into a prefab. Each of its two rows carries
		// one tween for group 1 and one for group 2.
		var item = Ui("Item", null);
		foreach (var b in new[] { "Button (Play)", "Button (Purchase)" })
		{
			var row = Ui(b, item, typeof(UIButtonMessagePanelButton_PuzzlePack));
			B.Add<UIButtonTween>(row, "tweenGroup", 1);
			B.Add<UIButtonTween>(row, "tweenGroup", 2);
			Label("Label", row);
		}
		Label("Label (Summary)", item);
		SceneRunner.MakePrefab(item);
		var scroll = Ui("Scroll", packs, typeof(UIDraggablePanel));
		B.Add<UIButtonScaleOnEnablePanel>(packs, "listenObjects", new[] { play });
		B.Add<PopulatePuzzlePack>(packs, "puzzlePackListObject", item, "puzzleList", Ui("List", scroll));

		// Puzzle pages: 20 puzzles each; "Label (Sub Title)" holds the page digit at index 5
		var tutorials = new[] { 1, 3, 6, 11, 16, 21, 26, 31 };
		for (int p = 1; p <= pages.Length; p++)
		{
			var page = pages[p - 1];
			// "Page " is five characters, so the digit lands at index 5. This holds while there
			// are no more than nine pages.
			Label("Label (Sub Title)", page, "Page " + p);
			Label("Label (Pack Title)", page).gameObject.AddComponent<PuzzlePackSetTitle>();
			page.AddComponent<PuzzlePackSetButtons>();
			Back(page, packs);
			// pages[p] is the next page because the current page is pages[p - 1]. The first page
			// has no Previous button and the last has no Next.
			if (p < pages.Length) Open(Ui("Button (Next Page)", page), page, pages[p]);
			if (p > 1) Open(Ui("Button (Previous Page)", page), page, pages[p - 2]);
			for (int n = 1; n <= 20; n++)
			{
				// Each button sends StartGame to the panel parent. It slides its page away without
				// deactivating it and shows the HUD.
				var b = Ui("Button" + n, page, typeof(UIButton), typeof(StartPuzzleGame), typeof(HideAdsOnClick));
				Msg(b, parent, "StartGame");
				Open(b, page, hud, false);
				Label("Label", b, n.ToString());
				Ui("Sprite (star)", b, typeof(UISprite));
				if (tutorials.Contains((p - 1) * 20 + n)) Label("Label Tutorial", b, "Tutorial");
			}
		}

		// HUD
		Ui("Background Panel", hud, typeof(MeshRenderer));
		var solveButton = Ui("Button (Solve Puzzle)", hud, typeof(SolvePuzzleSelect));
		Open(solveButton, hud, solve, false);
		Ui("Button (Reset Puzzle)", hud, typeof(HUDResetPuzzle));
		var pauseButton = Ui("Button (Pause)", hud);
		B.Add<PauseGame>(pauseButton, "action", PauseGame.PauseAction.Pause);
		Open(pauseButton, hud, pause, false);
		var spots = Enumerable.Range(1, 3).Select(i => Ui("Button (Powerup " + i + ")", hud)).ToArray();
		for (int i = 0; i < spots.Length; i++)
		{
			// Spot i sends PowerupN_Click to the HUD, with N counted from 1.
			Msg(spots[i], hud, "Powerup" + (i + 1) + "_Click");
			Ui("Powerup Holder", spots[i]);
		}
		// The five power-up templates are built without a parent and then made into prefabs for
		// the HUD controller.
		var powerUps = new[] { "PowerUpClearColor", "PowerUpBlackHole", "PowerUpXBlock", "PowerUpBomb", "PowerUpNuke" }.Select(n => Ui(n, null)).ToArray();
		foreach (var pu in powerUps) SceneRunner.MakePrefab(pu);
		B.Add<HUDPowerUpController>(hud, "powerUpSpots", spots, "powerUpPrefabs", powerUps);
		Ui("Progress Bar (Selection Timeout)", hud, typeof(UISlider), typeof(BlockSelectionTimeout));
		var fps = Ui("Button (FPS)", hud, typeof(BoxCollider), typeof(UIButton), typeof(UIButtonScale), typeof(UIButtonSound));
		B.Add<TweenAlpha>(fps, "enabled", false);
		fps.AddComponent<MenuFPSDisplayHUD>();
		B.Add<ToolTipShow>(fps, "functionName", "TooltipFPSLow");
		Ui("Background", fps, typeof(UISlicedSprite));
		Label("Label", fps, "FPS");

		// Pause
		var resume = Ui("Button (Resume)", pause);
		B.Add<PauseGame>(resume, "action", PauseGame.PauseAction.Resume);
		// Resume deactivates the pause panel once it has slid away, and brings the HUD back.
		Open(resume, pause, hud);
		var quit = Ui("Button (Main Menu)", pause, typeof(QuitToMain));
		Msg(quit, moPub, "ShowBannerAds");
		// The pause panel slides away but stays active, and this button shows no panel itself.
		Hide(quit, pause, false);
		var pauseMode = Ui("Selection Mode", pause, typeof(PauseMenuSelectionModeToggle));
		// These pause copies report to their own Selection Mode object, not to the panel parent.
		Check("Checkbox (Draw Pause Menu)", pauseMode, false, pauseMode.transform, pauseMode, "UpdateSelectionModeToggle");
		Check("Checkbox (Tap Pause Menu)", pauseMode, true, pauseMode.transform, pauseMode, "UpdateSelectionModeToggle");
		Open(Ui("Button (Instructions)", pause), pause, pauseHelp);
		Back(pauseHelp, pause);

		// Solve: the game runs on behind the panel; SolvePuzzle pauses it itself for the solves store
		var solveIt = Ui("Button (Solve)", solve, typeof(SolvePuzzle));
		Label("Label", solveIt, "Solve Puzzle");
		// Solving slides the solve panel away without deactivating it and shows the HUD.
		Open(solveIt, solve, hud, false);
		Back(solve, hud);
		var buySolve = Store(Ui("Button (Buy Solves)", solve), solve);
		// Opening the solves store pauses the game and remembers the solve panel as the return
		// panel.
		B.Add<PauseGame>(buySolve, "action", PauseGame.PauseAction.Pause);
		Open(buySolve, solve, buySolves);

		// Game summary (shown by GameSummaryLoad, which needs an object that stays active)
		Ui("Sprite (3star)", summary, typeof(UISprite));
		Label("Summary Title", summary);
		Label("Subtitle", summary);
		var next = Ui("Button (Next)", summary);
		Msg(next, parent, "StartNextPuzzle");
		Hide(next, summary);
		var again = Ui("Button (Play Again)", summary);
		Msg(again, parent, "PlayPuzzleAgain");
		Hide(again, summary);
		// Both buttons hide the HUD without deactivating it and deactivate the summary as they
		// open their target.
		foreach (var (name, to) in new[] { ("Button (Main Menu)", mainMenu), ("Button (Puzzle Pack)", packs) })
		{
			var b = Ui(name, summary, typeof(QuitToMainFromSummary));
			Msg(b, moPub, "ShowBannerAds");
			Hide(b, hud, false);
			Open(b, summary, to);
		}

		// Local ad between puzzles (ButtonEvents.ShowLocalAd waits for ResumeGameFromShowLocalAd)
		var adResume = Ui("Button (Resume)", pauseAd);
		B.Add<PauseGame>(adResume, "action", PauseGame.PauseAction.Resume);
		Msg(adResume, parent, "ResumeGameFromShowLocalAd");

		// Stores: packs 4-6 and restore; solves (its buttons restart time so the purchase can run)
		B.Add<PuzzlePacksSetButtons>(buyPacks, "panel", PuzzlePacksSetButtons.PanelType.Purchase);
		// The store buttons start at 4, matching the pack buttons that got a Purchase component.
		for (int i = 4; i <= packNames.Length; i++)
		{
			var b = Ui("Button (Pack " + i + ")", buyPacks, typeof(UIButton));
			B.Add<Purchase>(b, "puzzlePackName", packNames[i - 1]);
			Label("Label", b, packNames[i - 1].Replace("_", " "));
			Label("Label Purchased", b);
			Ui("Background", b, typeof(UISlicedSprite));
		}
		var restore = Ui("Button (Restore)", buyPacks);
		// Restore sends two messages to the purchase manager, activation first and then the
		// restore.
		Msg(restore, manager, "ActivateAndroidPurchaseTools");
		Msg(restore, manager, "RestorePurchases");
		StoreBack(buyPacks, mainMenu);
		foreach (var s in new[] { "Solve_5", "Solve_20" })
		{
			var b = Ui("Button (" + s.Replace("_", " ") + ")", buySolves);
			B.Add<PauseGame>(b, "action", PauseGame.PauseAction.ResumeForPurchase);
			B.Add<Purchase>(b, "puzzlePackName", s);
			Label("Label", b, s.Replace("_", " "));
		}
		// StoreBack returns the back button, which also resumes the game when leaving the solves
		// store.
		B.Add<PauseGame>(StoreBack(buySolves, solve), "action", PauseGame.PauseAction.Resume);

		// Tutorial and tooltips
		var tip = Ui("ToolTip", anchor, typeof(ToolTipHide));
		B.Add<UITooltip>(tip, "text", Label("Label", tip));
		Ui("ToolTipPosition", anchor).transform.localPosition = new Vector3(0f, 100f, -5f);
		// Negating Away places this marker at (0, -1600, 0), below the screen rather than above
		// it.
		Ui("ToolTipTutorialPause", anchor).transform.localPosition = -Away;
		Ui("Tutorial", anchor, typeof(Tutorial));

		// The panel parent's own scripts
		parent.AddComponent<ButtonEvents>();
		B.Add<HUDLoad>(parent, "tweenTarget", hud);
		// "spashScreen" is written as the field is spelled, and B.Set matches names exactly.
		B.Add<MenuLoad>(parent, "spashScreen", splash, "menuBGSimple", simple, "tweenTarget", mainMenu, "ifDisabledOnPlay", EnableCondition.EnableThenPlay);
		parent.AddComponent<MainMenuExit>();
		B.Add<GameSummaryLoad>(parent, "tweenTarget", summary, "ifDisabledOnPlay", EnableCondition.EnableThenPlay);
	}

	// Helpers. Splash: a full-screen cover PopupCheck's ray finds at the origin. Hide without deactivating when the
	// clicked button's own coroutine must outlive it (MenuSetup deactivates later). StoreBack: PurchaseBackButtonExecute
	// points its group 2 tween at GameState.PurchaseReturnPanel.
	static GameObject Ui(string name, GameObject parent, params Type[] components)
	{
		// All menu objects use layer 8.
		var go = B.Go(name, parent, null, 8);
		// The parent setter keeps world position. A child made at the origin under nGUIHome (x
		// 1000) would otherwise get a local x of -1000.
		go.transform.localPosition = Vector3.zero;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		var label = Ui(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Panel(string name, params int[] groups)
	{
		var panel = Ui(name, parent);
		panel.transform.localPosition = Away;
		// With no groups, the panel gets one group 0 tween. Otherwise it gets one disabled tween
		// per group, each from Away to the origin over 0.4 s.
		foreach (int g in groups.Length == 0 ? new[] { 0 } : groups)
			B.Add<TweenPosition>(panel, "from", Away, "to", Vector3.zero, "duration", 0.4f, "tweenGroup", g, "enabled", false);
		return panel;
	}

	static GameObject Splash(string name)
	{
		var splash = Ui(name, parent);
		splash.tag = "Splash Screen";
		splash.transform.localPosition = Away;
		// The collider spans the full 480 by 800 screen.
		B.Add<BoxCollider>(splash, "size", ScreenSize);
		return splash;
	}

	static UICheckbox Check(string name, GameObject parent, bool on, Transform radio = null, GameObject receiver = null, string function = null)
	{
		var box = B.Add<UICheckbox>(Ui(name, parent), "startsChecked", on, "radioButtonRoot", radio, "eventReceiver", receiver);
		// The function name is set only when given, so the checkbox's own default stays otherwise.
		if (function != null) box.functionName = function;
		return box;
	}

	static void Msg(GameObject button, GameObject target, string function) =>
		B.Add<UIButtonMessage>(button, "target", target, "functionName", function);

	static void Show(GameObject button, GameObject panel, int group = 0) =>
		B.Add<UIButtonTween>(button, "tweenTarget", panel, "tweenGroup", group, "ifDisabledOnPlay", EnableCondition.EnableThenPlay);

	static void Hide(GameObject button, GameObject panel, bool deactivate = true) =>
		B.Add<UIButtonTween>(button, "tweenTarget", panel, "playDirection", Direction.Reverse,
			"disableWhenFinished", deactivate ? DisableCondition.DisableAfterReverse : DisableCondition.DoNotDisable);

	static void Open(GameObject button, GameObject from, GameObject to, bool deactivate = true)
	{
		// The two tweens go on the same button, so one click hides the current panel and shows the
		// next.
		Hide(button, from, deactivate);
		Show(button, to);
	}

	static GameObject Back(GameObject panel, GameObject to)
	{
		var back = Ui("Button (Back)", panel);
		Open(back, panel, to);
		return back;
	}

	static GameObject Store(GameObject button, GameObject returnPanel)
	{
		B.Add<PurchaseBackButtonSet>(button, "parentPanel", returnPanel.transform);
		return button;
	}

	static GameObject StoreBack(GameObject panel, GameObject fallback)
	{
		// Group 2 matches the extra group given to Main Menu, Puzzle Packs and Solve. The only
		// fallbacks used here are Main Menu and Solve.
		var back = Ui("Button (Back)", panel, typeof(PurchaseBackButtonExecute));
		Hide(back, panel);
		Show(back, fallback, 2);
		return back;
	}
}
