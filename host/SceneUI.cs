// Scene 1's UI half: the Canvas with every panel UIManager switches, the UI managers and the display scripts, set as the scene file sets them.
using System;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using H = Build;

public static class SceneUI
{
	static UIButtonManager clicks;

	static GameObject Go(string name, Transform parent, bool active = true)
	{
		var g = H.Make(name, parent);
		g.SetActive(active);
		return g;
	}

	static Text Txt(string name, Transform parent, string key = null)
	{
		var t = H.Add<Text>(name, parent);
		if (key != null) t.gameObject.AddComponent<LanguageChanger>().Set("txt", t).Set("languageCode", key);
		return t;
	}

	static void Texts(Transform parent, params string[] keys)
	{
		foreach (var k in keys) Txt(k, parent, k);
	}

	static Image Img(string name, Transform parent)
	{
		var i = H.Add<Image>(name, parent);
		i.sprite = new Sprite { name = name };
		return i;
	}

	// A button as the inspector wires it: the click sound, then the method it calls; a label Text when it has a language key.
	static Button Btn(string name, Transform parent, UnityAction click = null, string key = null)
	{
		var b = Img(name, parent).gameObject.AddComponent<Button>();
		b.onClick.AddListener(clicks.UIBtnClickSound);
		if (click != null) b.onClick.AddListener(click);
		if (key != null) Txt("Label", b.transform, key);
		return b;
	}

	static UnityAction Call(object target, string method) => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);

	// A display script with its value Text, under a label (language key) or an icon.
	static T Show<T>(string name, Transform parent, string field, string key = null) where T : Component
	{
		var g = Go(name, parent);
		if (key != null) Txt("Label", g.transform, key); else Img(name + "Icon", g.transform);
		return g.AddComponent<T>().Set(field, Txt("Value", g.transform));
	}

	static void Gift(Type type, string name, Transform parent, string key, string title, string toDoFlag)
	{
		var b = Btn(name, parent);
		if (title != null) Txt("Title", b.transform, title);
		var c = b.gameObject.AddComponent(type).Set("icon", b.GetComponent<Image>()).Set("infoText", Txt("Info", b.transform, key));
		b.onClick.AddListener(Call(c, "OpenGift"));
		b.gameObject.AddComponent<ToDoChecker>().Set("toDoBullet", Img("ToDo", b.transform)).Set(toDoFlag, true);
	}

	static void Store(string id, UnityAction buy, Transform parent, string key = null)
	{
		var b = Btn("Store_" + id, parent, buy, key);
		b.gameObject.AddComponent<StoreButton>().Set("inAppPurchaserId", id)
			.Set("storeDescriptionText", Txt("Description", b.transform)).Set("localizedPriceText", Txt("Price", b.transform));
	}

	static void OnOff<T>(string name, Transform parent, UnityAction toggle) where T : Component
	{
		var b = Btn(name, parent, toggle);
		b.gameObject.AddComponent<T>().Set("myImg", b.GetComponent<Image>())
			.Set("onSprite", new Sprite { name = name + "On" }).Set("offSprite", new Sprite { name = name + "Off" });
	}

	static void Languages(Transform parent, LanguageManager lang)
	{
		for (int i = 0; i < 4; i++)
		{
			int n = i;
			var b = Btn(((Language)i).ToString(), parent, () => lang.ChangeLanguage(n));
			Txt("Label", b.transform).text = ((Language)i).ToString();
			b.gameObject.AddComponent<LanguageButton>().Set("indexNum", i).Set("boxImage", b.GetComponent<Image>())
				.Set("selSpr", new Sprite { name = "LanguageSelected" }).Set("unselSpr", new Sprite { name = "LanguageUnselected" });
		}
	}

	static GameObject Step(Transform parent, string name, UnityAction next, params string[] keys)
	{
		var g = Go(name, parent);
		Texts(g.transform, keys);
		Btn("Next", g.transform, next, "guide0012");
		return g;
	}

	public static void Build(bool pvp, bool debug)
	{
		var gm = H.Find<GameManager>();
		var dm = H.Find<DataManager>();
		var sm = H.Find<SoundManager>();
		var ads = H.Find<AdsManager>();
		var iap = H.Find<InAppPurchaser>();
		var mm = H.Find<MissionManager>();
		var lang = H.Add<LanguageManager>("LanguageManager", null);
		var web = H.Add<WebLinkManager>("WebLinkManager", null);
		var canvas = H.Make("Canvas", null, typeof(Canvas)).transform;
		var ui = canvas.gameObject.AddComponent<UIManager>();
		clicks = canvas.gameObject.AddComponent<UIButtonManager>();
		string[] names = { "Easy", "Normal", "Hard", "Hell", "Inferno" };

		PopupManager popup = null; // made last, so that it lies over the panels

		// Debug panel: UIManager.Start shows it only in debug mode.
		var debugUI = Go("DebugUI", canvas, debug);
		var dbg = debugUI.AddComponent<UIDebug>();
		var dbgButtons = Go("DebugButtons", debugUI.transform);
		foreach (var m in new[] { "ResetDataLocal", "AddCoinAndGoldKeyForDebug", "UnlockCurrentCharacter", "UnlockAllCharacter", "UnlockAllDifficultyLevel", "UnlockAll" })
			Btn(m, dbgButtons.transform, Call(dbg, m));
		dbg.Set("buttonGroup", dbgButtons).Set("debugText", Txt("DebugText", debugUI.transform))
			.Set("debugText1", Txt("DebugText1", debugUI.transform)).Set("debugText2", Txt("DebugText2", debugUI.transform));
		debugUI.AddComponent<FPSviewer>().Set("fpsDisplayText", Txt("FPS", debugUI.transform));

		var mainUI = Go("MainUI", canvas);
		Texts(mainUI.transform, "title");
		var menuBtn = Btn("MenuButton", mainUI.transform, ui.ShowMenuUI).gameObject;
		mainUI.AddComponent<UICopyright>().Set("cpTxt", Txt("Copyright", mainUI.transform));

		var dataUI = Go("DataDisplayUI", canvas);
		var coin = Show<UICoinDisplay>("Coin", dataUI.transform, "coinText");
		var goldKey = Show<UIGoldKeyDisplay>("GoldKey", dataUI.transform, "goldKeyText");
		dataUI.AddComponent<UIDataDisplay>().Set("coinGroup", coin.gameObject).Set("goldKeyGroup", goldKey.gameObject);

		// Character select: one page per character, named by its index; the play button groups.
		var charUI = Go("CharacterSelectUI", canvas);
		charUI.AddComponent<UICharacterSelect>().Set("uiManager2D", ui);
		charUI.AddComponent<UICharacterData>().Set("heroClassColors", new[] { Color.white, Color.white, Color.white });
		Texts(charUI.transform, "main0003");
		var scroll = Go("CharacterScroll", charUI.transform);
		for (int i = 0; i < gm.GetCharacterList().Length; i++)
		{
			var page = Go(i.ToString(), scroll.transform);
			page.AddComponent<UICharacterSelectPage>().Set("image", Img("Character", page.transform))
				.Set("newIcon", Img("New", page.transform)).Set("heroClassText", Txt("HeroClass", page.transform));
		}
		if (!pvp) Btn("TrainingButton", charUI.transform, gm.TraningStart, "main0004");
		var addHp = Go("AddHpButtons", charUI.transform);
		Btn("AddHpAd", addHp.transform, ads.ShowAddHpAd, "main0001");
		Btn("AddHpCoin", addHp.transform, dm.SetAdditionalHpByCoin, "main0002");
		charUI.AddComponent<UIAddHpDisplay>().Set("btnGroup", addHp);
		var playGroups = Go("PlayBtnGroups", charUI.transform, !pvp);
		GameObject Group(string name, bool buy, params string[] boxKeys)
		{
			var g = Go(name, playGroups.transform, false);
			foreach (var k in boxKeys) Btn(k, g.transform, ui.ShowMenuUI, k);
			if (buy)
			{
				var b = Btn("BuyCharacter", g.transform, iap.BuyCharacter);
				b.gameObject.AddComponent<CharPurchaseButton>().Set("localizedPriceText", Txt("Price", b.transform));
			}
			return g;
		}
		var playable = Group("Playable", false);
		Btn("StartButton", playable.transform, gm.DifficultySelect, "main0005");
		var mission = Group("Mission", false);
		Img("MissionLock", mission.transform);
		var pvpGroup = Go("PvpBtnGroup", charUI.transform, pvp);
		Btn("Ready1", pvpGroup.transform, () => gm.PVPPlayerReadyToggle(1), "main0007");
		Btn("Ready2", pvpGroup.transform, () => gm.PVPPlayerReadyToggle(2), "main0007");

		// Difficulty select: a button and a mission reward per difficulty.
		var diffUI = Go("DifficultySelectUI", canvas);
		Texts(diffUI.transform, "diff0012", "diff0005", "diff0001", "diff0002", "diff0003", "diff0004");
		UnityAction[] plays = { gm.PlayGameEasy, gm.PlayGameNormal, gm.PlayGameHard, gm.PlayGameHell, gm.PlayGameInferno };
		var diffButtons = new UIDifficultyButtonControll[5];
		for (int i = 0; i < 5; i++)
		{
			var d = (GameDifficulty)i;
			var b = Btn(names[i], diffUI.transform, plays[i], "diff" + (6 + i).ToString("0000"));
			var top = Show<UITopTotalScoreDisplay>("TopScore", b.transform, "topTotalScoreText", "diff0011").Set("isAutoDifficulty", false).Set("gameDifficulty", d);
			diffButtons[i] = b.gameObject.AddComponent<UIDifficultyButtonControll>().Set("difficulty", d).Set("topScoreGroup", top.gameObject)
				.Set("lockIcon", Img("Lock", b.transform).gameObject).Set("myButton", b);
			var rb = Btn("Mission" + names[i], diffUI.transform, Call(mm, "ReciveMissonScore" + names[i]));
			var next = Go("Next", rb.transform);
			var ing = Go("Ing", rb.transform);
			Texts(next.transform, "mission0000");
			Texts(ing.transform, "mission0001");
			mm.Set(names[i].ToLower() + "MissonScoreRecive", rb.gameObject.AddComponent<MissionScoreRecive>().Set("gameDifficulty", d)
				.Set("lockObj", Img("Lock", rb.transform).gameObject).Set("nextObj", next).Set("ingObj", ing).Set("reciveObj", Img("Recive", rb.transform).gameObject)
				.Set("nextMissionLimitTimeText", Txt("Time", next.transform)).Set("missionCompleteGuageText", Txt("Guage", ing.transform)).Set("myButton", rb));
		}
		diffUI.AddComponent<UIDifficultySelect>().Set("buttons", diffButtons).Set("menuBtn", menuBtn);

		// Menu: gift boxes, store, options, language, coupon, links.
		var menuUI = Go("MenuUI", canvas);
		menuUI.AddComponent<UIMenu>().Set("menuBtn", menuBtn);
		Btn("CloseMenu", menuUI.transform, ui.HideMenuUI);
		var contents = Go("Contents", menuUI.transform);
		contents.AddComponent<ScrollController>().Set("myScrollRect", contents.AddComponent<ScrollRect>());
		var ct = contents.transform;
		Texts(ct, "menu0001");
		Gift(typeof(NormalGiftBox), "NormalGiftBox", ct, "menu0002", null, "isNormalBoxToDo");
		Gift(typeof(SpecialGiftBox), "SpecialGiftBox", ct, "menu0003", null, "isSpecialBoxToDo");
		Gift(typeof(AdGift), "AdGift", ct, null, "menu0004", "isAdGiftToDo");
		Gift(typeof(FreeGift), "FreeGift", ct, null, "menu0005", "isFreeGiftToDo");
		Texts(ct, "menu0006");
		Store(InAppPurchaser.removeAds, iap.BuyRemoveAds, ct, "menu0008");
		for (int i = 1; i <= 4; i++)
		{
			int n = i;
			Store("coin" + n, () => iap.BuyCoinTier(n), ct);
			Store("goldkey" + n, () => iap.BuyKeyTier(n), ct);
		}
		Btn("RestorePurchase", ct, iap.NonConsumableRestorePurchase, "menu0007");
		Texts(ct, "menu0009");
		OnOff<UIBgmMuteButton>("Bgm", ct, sm.ToggleBgmOnOff);
		OnOff<UIEffectSoundMuteButton>("EffectSound", ct, sm.ToggleEfsOnOff);
		OnOff<UIVibrationButton>("Vibration", ct, dm.ToggleUseVibrate);
		OnOff<UICameraShakeButton>("CameraShake", ct, dm.ToggleUseCameraShake);
		Texts(ct, "menu0010");
		var slider = H.Add<Slider>("MoveSpeedSlider", ct);
		slider.minValue = 20f; // DataManager clamps the speed to 2..4; the slider shows it times 10
		slider.maxValue = 40f;
		var moveSpeed = slider.gameObject.AddComponent<UIMoveSpeedSlider>().Set("slider", slider).Set("speedText", Txt("Speed", slider.transform));
		slider.onValueChanged.AddListener(v => moveSpeed.ValueChangeCheck());
		Languages(ct, lang);
		Texts(ct, "menu0014");
		var coupon = Go("Coupon", ct);
		var input = H.Add<InputField>("CouponInput", coupon.transform);
		Txt("Placeholder", input.transform, "coupon0000");
		coupon.AddComponent<CouponManager>().Set("inputField", input);
		Btn("Producer", ct, web.OpenHompage, "menu0012");
		foreach (var m in new[] { "OpenFacebook", "OpenTwitter", "OpenInstagram", "OpenNaverCafe" }) Btn(m.Substring(4), ct, Call(web, m));
		Btn("QuitGame", ct, () => popup.ShowSelectionPopupGameQuit(), "menu0013");

		// In play: the play group (pause, hp, skill), the play data, continue, pause, game over, training.
		var playUI = Go("PlayGameUI", canvas);
		playUI.AddComponent<UIPlayGameGroup>().Set("pauseButton", Btn("PauseButton", playUI.transform, gm.PauseGame).gameObject);
		var hp = Go("HpGuage", playUI.transform);
		int hpSlots = gm.GetCharacterList().Max(p => p.GetDefaultMaxHp()) + 1; // +1: the bought extra hp
		hp.AddComponent<UIHpGuageDisplay>().Set("images", Enumerable.Range(0, hpSlots).Select(i => Img("Hp" + i, hp.transform)).ToArray())
			.Set("blankSprite", new Sprite { name = "HpBlank" }).Set("fillSprite", new Sprite { name = "HpFill" });
		playUI.AddComponent<UISkillGuageDisplay>().Set("skillPointImage", Img("SkillGuage", playUI.transform));
		Show<UISkillPointDisplay>("SkillPoint", playUI.transform, "skillPointText");

		var playDataUI = Go("PlayGameDataUI", canvas);
		var score = Show<UIPlayScoreDisplay>("Score", playDataUI.transform, "playScoreText");
		playDataUI.AddComponent<UIPlayGameDataDisplay>().Set("scoreGroup", score.gameObject);
		Show<UILevelDisplay>("Level", playDataUI.transform, "levelText");
		var pvpScore = Go("PvpScore", playDataUI.transform, pvp);
		Show<UIPvpScoreDisplay>("Score1", pvpScore.transform, "scoreText").Set("playerTeam", PlayerTeam.PlayerTeam1);
		Show<UIPvpScoreDisplay>("Score2", pvpScore.transform, "scoreText").Set("playerTeam", PlayerTeam.PlayerTeam2);
		Show<UIPlayTimeDisplay>("PlayTime", playDataUI.transform, "playTimeText");
		var diffShow = Go("Difficulty", playDataUI.transform);
		diffShow.AddComponent<UIDifficultyDisplay>().Set("difficultyObjs", Enumerable.Range(0, 5).Select(i =>
		{
			var g = Go(names[i], diffShow.transform);
			return new UIDifficultyDisplay.DifficultyObjectData { obj = g, difficultyText = Txt("Label", g.transform, "diff" + (6 + i).ToString("0000")), difficultyIcons = new[] { Img("Icon", g.transform) } };
		}).ToArray());

		var continueUI = Go("ContinueAskUI", canvas);
		Texts(continueUI.transform, "cont0001");
		Btn("GiveUp", continueUI.transform, gm.PlayerDead, "cont0002");
		Btn("ContinueByCoin", continueUI.transform, dm.ContinueGameByCoin, "cont0003");
		Btn("ContinueByAd", continueUI.transform, ads.ShowContinueAd, "cont0004");

		var pauseUI = Go("PauseMenuUI", canvas);
		Btn("Resume", pauseUI.transform, gm.ResumeGame);
		Btn("BackToMain", pauseUI.transform, gm.CharSelect, "over0003");

		var overUI = Go("GameOverUI", canvas);
		Texts(overUI.transform, "over0001");
		var record = Go("NewRecord", overUI.transform);
		record.AddComponent<UIFlash>().Set("flashText", Txt("Label", record.transform, "over0005"));
		overUI.AddComponent<UIGameOver>().Set("newRecordObject", record);
		Show<UITotalScoreDisplay>("MyScore", overUI.transform, "totalScoreText", "over0006");
		Show<UITopTotalScoreDisplay>("TopScore", overUI.transform, "topTotalScoreText").Set("isTitleText", true);
		Show<UIPlayTimeDisplay>("PlayTime", overUI.transform, "playTimeText");
		Show<UIPickCoinCountDisplay>("PickCoin", overUI.transform, "pickCoinCountText");
		Show<UIPickGoldKeyCountDisplay>("PickGoldKey", overUI.transform, "pickGoldKeyCountText");
		var more = Btn("AdditionalRewards", overUI.transform, null, "over0002");
		more.onClick.AddListener(more.gameObject.AddComponent<UIAdAdditionalRewordsButton>().ShowAdVideo);
		Btn("BackToMain", overUI.transform, gm.CharSelect, "over0003");

		var traningUI = Go("TraningUI", canvas);
		Btn("FinishTraining", traningUI.transform, () => popup.ShowSelectionPopupTestQuit(), "tran0001");
		var controller = Img("Controller", canvas).gameObject;

		ui.Set("isAndroidBackTouchCheck", true).Set("debugUI", debugUI).Set("mainUI", mainUI).Set("dataDisplayUI", dataUI)
			.Set("characterSelectUI", charUI).Set("difficultySelectUI", diffUI).Set("controllerUI", controller).Set("menuUI", menuUI)
			.Set("playGameUI", playUI).Set("playGameDataUI", playDataUI).Set("continueAskUI", continueUI).Set("pauseMenuUI", pauseUI)
			.Set("gameOverUI", overUI).Set("traningUI", traningUI).Set("playBtnGroupPlayable", playable)
			.Set("playBtnGroupNprizeAndInAppPurchase", Group("NprizeAndInAppPurchase", true, "menu0002"))
			.Set("playBtnGroupSprizeAndInAppPurchase", Group("SprizeAndInAppPurchase", true, "menu0003"))
			.Set("playBtnGroupNSprizeAndInAppPurchase", Group("NSprizeAndInAppPurchase", true, "menu0002", "menu0003"))
			.Set("playBtnGroupOnlyInAppPurchase", Group("OnlyInAppPurchase", true)).Set("playBtnGroupMission", mission)
			.Set("pvpBtnGroupPlayable", pvpGroup);

		// Gift overlay: prize box (a tap opens it), single and dual gifts, the coins for a character already owned.
		var giftUI = Go("GiftUI", canvas);
		var gift = giftUI.AddComponent<UIGiftManager>();
		var prize = Go("Prize", giftUI.transform);
		var single = Go("Gift", giftUI.transform);
		var dual = Go("DualGift", giftUI.transform);
		var fail = Go("FailReward", giftUI.transform);
		Texts(fail.transform, "gift0001");
		var highlight = Img("Highlight", giftUI.transform).gameObject;
		gift.Set("highlightObject", highlight).Set("prizeGroupObject", prize)
			.Set("prizeBoxImage", Btn("PrizeBox", prize.transform, gift.ShowPrize).GetComponent<Image>()).Set("prizeImage", Img("PrizeCharacter", prize.transform))
			.Set("prizeNameText", Txt("PrizeName", prize.transform)).Set("newImage", Img("New", prize.transform))
			.Set("normalPrizeBoxSprite", new Sprite { name = "NormalPrizeBox" }).Set("specialPrizeBoxSprite", new Sprite { name = "SpecialPrizeBox" })
			.Set("giftGroupObject", single).Set("giftImage", Img("GiftIcon", single.transform)).Set("addGiftCountText", Txt("Count", single.transform))
			.Set("coinSprite", new Sprite { name = "Coin" }).Set("coinColor", Color.yellow).Set("goldKeySprite", new Sprite { name = "GoldKey" })
			.Set("goldKeyColor", Color.yellow).Set("hpSprite", new Sprite { name = "Hp" }).Set("hpColor", Color.red)
			.Set("failRewardGroupObject", fail).Set("failRewardImage", Img("Icon", fail.transform)).Set("failRewardCountText", Txt("Count", fail.transform))
			.Set("dualGiftGroupObject", dual).Set("dualGiftImage1", Img("Icon1", dual.transform)).Set("dualGiftCountText1", Txt("Count1", dual.transform))
			.Set("dualGiftImage2", Img("Icon2", dual.transform)).Set("dualGiftCountText2", Txt("Count2", dual.transform));
		Btn("Close", highlight.transform, gift.CloseSelf); // shown with the prize or the gift, not over the shut box

		// Guides: the first-launch tutorial (language, welcome, then training) and the menu guide after its reward.
		var guideUI = Go("GuideUI", canvas, !pvp); // the PVP scene has no guide: GameManager waits for UIGuide only in Normal mode
		var guide = guideUI.AddComponent<UIGuide>();
		var tutorial = H.Add<GuideTutorial>("TutorialGuide", guideUI.transform);
		var tt = tutorial.transform;
		var guide0 = Step(tt, "Guide0", tutorial.ShowGuide1, "guide0000");
		Languages(guide0.transform, lang);
		tutorial.Set("coverBg", Img("Cover", tt).gameObject).Set("guide0", guide0)
			.Set("guide1", Step(tt, "Guide1", tutorial.ShowGuide2, "guide0002", "guide0003"))
			.Set("guide2", Step(tt, "Guide2", tutorial.ShowGuide3, "guide0004"))
			.Set("guide3", Step(tt, "Guide3", tutorial.ShowGuide4, "guide0005"))
			.Set("guide4", Step(tt, "Guide4", tutorial.ShowGuide5, "guide0006"))
			.Set("guide5", Step(tt, "Guide5", tutorial.ShowGuideTraning, "guide0007"))
			.Set("guideTutorial", Step(tt, "GuideTraning", tutorial.TraningStart, "guide0001"));
		var menuGuide = H.Add<GuideMenu>("MenuGuide", guideUI.transform);
		var mt = menuGuide.transform;
		menuGuide.Set("coverBg", Img("Cover", mt).gameObject)
			.Set("guide1", Step(mt, "Guide1", menuGuide.ShowGuide2, "guide0008"))
			.Set("guide2", Step(mt, "Guide2", () => { ui.ShowMenuUI(); menuGuide.ShowGuide3(); }, "guide0009"))
			.Set("guide3", Step(mt, "Guide3", menuGuide.ShowGuide4, "guide0010"))
			.Set("guide4", Step(mt, "Guide4", guide.HideGuide, "guide0011"));
		guide.Set("bgObject", Img("GuideBg", guideUI.transform).gameObject).Set("tutorialGuideUI", tutorial.gameObject).Set("menuGuideUI", menuGuide.gameObject);

		// Popups: top bar notices (a tap shows the next), the yes/no selection, the training guide line.
		var popupGo = Go("Popup", canvas);
		popup = popupGo.AddComponent<PopupManager>();
		var topBar = Btn("TopBarPopup", popupGo.transform, popup.NextPopupCheck);
		topBar.gameObject.SetActive(false);
		var selection = Go("SelectionPopup", popupGo.transform);
		var selectionBox = Img("SelectionBox", selection.transform);
		var selectionTxt = Txt("Text", selection.transform);
		Btn("Yes", selection.transform, popup.ClickYes, "pop0035");
		Btn("No", selection.transform, popup.ClickNo, "pop0036");
		var guidePopup = Go("GuidePopup", popupGo.transform, false);
		popup.Set("controllerUI", controller).Set("topBarPopupGroup", topBar.gameObject).Set("topBarPopupBox", topBar.GetComponent<Image>())
			.Set("topBarPopupTxt", Txt("Text", topBar.transform)).Set("selectionPopupGroup", selection).Set("selectionPopupBox", selectionBox)
			.Set("selectionPopupTxt", selectionTxt).Set("guidePopupGroup", guidePopup).Set("guidePopupTxt", Txt("Text", guidePopup.transform));
	}
}
