/*
 * Exercises the main-menu scene (level 0) through taps, touches and frames. It covers first-launch
 * PlayerPrefs defaults and the language taken from the system culture, and panel buttons moving
 * the menu camera to their anchors. It also covers option and info buttons sliding out, language
 * and sound toggles, and the level preloader. The rest covers link and shop buttons, the simple
 * level list, the in-level buttons that lead back, and a single analytics object. Menu() starts
 * scene 0, runs 0.5 and returns the MainMenu on MenuCamera. Analytics and link opening are checked
 * only through lines in World.Log.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests {
	static MainMenu Menu() {
		World.Start(0);
		Game.Run(0.5f);
		return World.Find<MainMenu>("MenuCamera");
	}

	[Fact]
	public void FirstLaunchWritesTheDefaultsOnce() {
		Menu();
		// Only level 1 starts unlocked, and every level from 1 to 12 starts with help on and a
		// best score of -1.
		for (int i = 1; i <= 12; i++) {
			Assert.Equal(i == 1 ? 1 : 0, PlayerPrefs.GetInt("Lev" + i + "_unlock"));
			Assert.Equal(1, PlayerPrefs.GetInt("Lev" + i + "_showhelp"));
			Assert.Equal(-1, PlayerPrefs.GetInt("Lev" + i + "_bestscore"));
		}
		Assert.Equal((1, 0, 0, 1), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("CanMakePayments"),
			PlayerPrefs.GetInt("chapter23"), PlayerPrefs.GetInt("GameAlreadySetup")));
		// Two keys are changed and scene 0 is loaded again. Both must keep their new values, so
		// the first-launch defaults are not written a second time.
		PlayerPrefs.SetInt("Lev2_unlock", 1);
		PlayerPrefs.SetInt("Sound", 0);
		Application.LoadLevel(0);
		Game.Run(0.2f);
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("Lev2_unlock"), PlayerPrefs.GetInt("Sound")));
	}

	[Theory]
	[InlineData("en-US", 0)]
	[InlineData("ru-RU", 1)]
	public void FirstLaunchTakesTheLanguageFromTheSystem(string culture, int lang) {
		World.Start(0, culture);
		Game.Run(0.2f);
		Assert.Equal(lang, PlayerPrefs.GetInt("lang"));
	}

	[Fact]
	public void PanelButtonsSwitchThePanelAndMoveTheCamera() {
		var menu = Menu();
		// Each row gives a button, the panel name MenuItemController.Current must take, the anchor
		// the menu camera must reach, and the analytics event.
		foreach (var (button, panel, anchor, analytics) in new[] {
			("Play", "level", menu.LevelChange, "PlayButton"), ("Shop", "shop", menu.Shop, "ShopButton"),
			("QUAROLIX", "quarolix", menu.QUAROLIX, "MoreAppsButton") }) {
			Assert.True(Game.Tap(button));
			Game.Run(0.1f);
			Assert.Equal(panel, MenuItemController.Current);
			Assert.Equal(anchor.position, menu.transform.position);
			Assert.Contains("event " + analytics, World.Log.ToString());
			// Back must return to panel main and the mainmenu anchor after every button, so the
			// loop checks the way back too.
			Assert.True(Game.Tap("Back"));
			Game.Run(0.1f);
			Assert.Equal("main", MenuItemController.Current);
			Assert.Equal(menu.mainmenu.position, menu.transform.position);
		}
	}

	[Fact]
	public void OptionsAndInfoSlideTheirButtonsOutAndBackAndCloseEachOther() {
		var menu = Menu();
		Assert.False(menu.Opt_Lang.activeSelf);
		Game.Tap("Options");
		Game.Run(2);
		Assert.True(menu.Opt_Lang.activeSelf && menu.Opt_Sound.activeSelf);
		// After 2 the language button has slid out to an x between 1.95 and 2.
		Assert.InRange(menu.Opt_Lang.transform.localPosition.x, 1.95f, 2);
		// Opening Info must close the options buttons. Tapping Info a second time closes the
		// links.
		Game.Tap("Info");
		Game.Run(2);
		Assert.True(menu.FB_Link.activeSelf && menu.VK_Link.activeSelf && menu.QUAROLIX_Link.activeSelf);
		Assert.False(menu.Opt_Lang.activeSelf || menu.Opt_Sound.activeSelf);
		Game.Tap("Info");
		Game.Run(2);
		Assert.False(menu.FB_Link.activeSelf);
	}

	[Fact]
	public void LanguageButtonsFlipLangAndTheFlagsAndTextures() {
		var menu = Menu();
		Game.Tap("Options");
		Game.Run(2);
		Assert.True(Game.Tap("Rus"));
		Assert.Equal(1, PlayerPrefs.GetInt("lang"));
		// The chosen flag grows to scale 0.08 and sits at the origin. The other shrinks to 0.05
		// and moves to Opt_Lang_off_pos.
		Assert.Equal((0.08f, Vector3.zero), (menu.rus.localScale.x, menu.rus.localPosition));
		Assert.Equal((0.05f, menu.Opt_Lang_off_pos.localPosition), (menu.eng.localScale.x, menu.eng.localPosition));
		Assert.True(Game.Tap("Eng"));
		Assert.Equal(0, PlayerPrefs.GetInt("lang"));
		Assert.Equal((0.08f, 0.05f), (menu.eng.localScale.x, menu.rus.localScale.x));

		// Both signs first run with lang at 0. Only the one with Updated set follows the later
		// change to 1 and shows RUS; the other keeps Default.
		var everyFrame = Sign(true);
		var atStart = Sign(false);
		Host.Frame();
		PlayerPrefs.SetInt("lang", 1);
		Host.Frame();
		Assert.Same(everyFrame.RUS, everyFrame.renderer.material.GetTexture("_MainTex"));
		Assert.Same(atStart.Default, atStart.renderer.material.GetTexture("_MainTex"));
	}

	/// <summary>
	/// Builds a renderer with an UpdateItemLanguage whose two textures are told apart by name.
	/// updated goes to its Updated field.
	/// </summary>
	static UpdateItemLanguage Sign(bool updated) {
		var sign = Scenes.Make("Sign");
		sign.AddComponent<Renderer>();
		var item = sign.AddComponent<UpdateItemLanguage>();
		(item.Updated, item.Default, item.RUS) = (updated, new Texture2D { name = "eng" }, new Texture2D { name = "rus" });
		return item;
	}

	[Fact]
	public void SoundButtonsFlipSoundAndTheListenerFollows() {
		var menu = Menu();
		// Sound is on after first launch, so the listener volume starts at 1.
		Assert.Equal(1, AudioListener.volume);
		var display = Scenes.Make("SoundDisplay");
		var listener = display.AddComponent<AudioListenerController>();
		(listener.update, listener.TM) = (true, display.AddComponent<TextMesh>());
		Game.Tap("Options");
		Game.Run(2);
		// SoundOn turns sound off: Sound becomes 0, Soff grows to 0.08, and Son shrinks to 0.05
		// and moves to Opt_Sound_off_pos.
		Assert.True(Game.Tap("SoundOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal((0.08f, 0.05f), (menu.Soff.localScale.x, menu.Son.localScale.x));
		Assert.Equal(menu.Opt_Sound_off_pos.localPosition, menu.Son.localPosition);
		// One frame later the listener controller has set the volume to 0 and shows it as "0".
		Host.Frame();
		Assert.Equal((0f, "0"), (AudioListener.volume, listener.TM.text));
	}

	[Fact]
	public void LevelButtonShowsThePreloaderWithProgressThenLoadsThatLevel() {
		var menu = Menu();
		Game.Tap("Play");
		// Tapping level button 5 must switch to the preloader panel and set Loading before any
		// frame runs.
		Assert.True(Game.Tap("5"));
		Assert.Equal("preloader", MenuItemController.Current);
		Assert.True(MenuItemController.Loading);
		var shown = new List<string> { menu.Loading.text };
		// The cap of ten readings ends the loop even if the level never loads. Because the list
		// must be exactly 30, 60 and 90 %, scene 5 must load on the second frame.
		while (Application.loadedLevel == 0 && shown.Count < 10) {
			Host.Frame();
			shown.Add(menu.Loading.text);
		}
		Assert.Equal(new[] { "30 %", "60 %", "90 %" }, shown);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void WhileALevelLoadsTapsAreIgnored() {
		Menu();
		// With Loading forced on, a tap on Play must leave the panel at main.
		MenuItemController.Loading = true;
		Game.Tap("Play");
		Assert.Equal("main", MenuItemController.Current);
	}

	[Fact]
	public void LinkButtonsOpenTheirAddressesAndLogTheirEvents() {
		Menu();
		Game.Tap("rateUs");
		Game.Tap("Info");
		Game.Run(2);
		Game.Tap("FB_link");
		Game.Tap("QUAROLIX");
		Game.Tap("QUAROLIX_sagan");
		// Each button must leave both its analytics event and its OpenURL line in the log. The
		// links only show after Info has opened them.
		string log = World.Log.ToString();
		foreach (string line in new[] { "event RateButton", "OpenURL market://details?id=com.example.geogame",
			"event FollowFacebook", "OpenURL https://m.facebook.com/example.team",
			"event gotoSagan", "OpenURL market://details?id=air.com.example.sagan" })
			Assert.Contains(line, log);
	}

	[Fact]
	public void ShopAsksTheStoreWhichAnswersUnpaid() {
		Menu();
		Game.Tap("Shop");
		Assert.True(Game.Tap("buy_button"));
		Assert.True(Game.Tap("restore_button"));
		// Both requests are answered with no purchase, so chapter23 stays 0. Tapping PurchaseEvent
		// must remove that object.
		Assert.Contains("no purchase was made", World.Log.ToString());
		Assert.Contains("no purchase to restore", World.Log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("chapter23"));
		Assert.True(Game.Tap("PurchaseEvent"));
		Assert.Null(GameObject.Find("PurchaseEvent"));
	}

	[Fact]
	public void SimpleMenuListsLevelsLoadsThemAndGoesBack() {
		World.Start(0);
		// With the height at 800, Click turns a distance from the top into a touch point. For
		// example, top 60 gives y = 800 − 60 − 20 = 720, at x half the width plus 75.
		Screen.height = 800;
		var simple = Scenes.Make("SimpleMenu").AddComponent<MainMenuSimple>();
		void Click(float top) {
			Host.Touch(new Vector3(Screen.width / 2 + 75, Screen.height - top - 20, 0));
			Game.Run(0.1f);
		}
		// While MenuEnabled is false, two clicks at 60 must load nothing.
		simple.MenuEnabled = false;
		Click(60);
		Click(60);
		Assert.Equal(0, Application.loadedLevel);
		simple.MenuEnabled = true;
		// With the menu on, clicks at 60, 760 and 60 still leave scene 0. The click at 110, 50
		// lower than 60, loads scene 2.
		Click(60);
		Click(760);
		Click(60);
		Assert.Equal(0, Application.loadedLevel);
		Click(110);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelButtonsLeadOnBackAndAgainToTheMenu() {
		Menu();
		Game.Tap("Play");
		Game.Tap("1");
		Game.Run(0.5f);
		// Level 1 is won by writing 101 points, which brings up Next, and Next loads scene 2.
		Globals.LevelPoints = 101;
		Game.Run(0.2f);
		Assert.True(Game.Tap("Next"));
		Game.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		var before = GameObject.Find("LevelMenu");
		// Restart reloads scene 2, so the LevelMenu found afterwards must be a different object.
		Assert.True(Game.Tap("Restart"));
		Game.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(before, GameObject.Find("LevelMenu"));
		// Each row opens the in-level menu, taps a button that leads to scene 0 and the named
		// panel, and checks the menu camera stands on that panel's anchor. It then returns to
		// level 3 by Back, Play and 3, so the next row again starts inside a level.
		foreach (var (button, panel) in new[] { ("SelectLevel", "level"), ("MainMenu", "main"), ("Shop", "shop") }) {
			Game.Tap("GameMenu");
			Assert.True(Game.Tap(button));
			Game.Run(0.5f);
			Assert.Equal((0, panel), (Application.loadedLevel, MenuItemController.Current));
			Assert.Equal(World.Find<Transform>(panel == "level" ? "LevelChange" : panel == "main" ? "mainmenu" : "Shop").position,
				GameObject.Find("MenuCamera").transform.position);
			Game.Tap("Back");
			Game.Tap("Play");
			Game.Tap("3");
			Game.Run(0.5f);
			Assert.Equal(3, Application.loadedLevel);
		}
	}

	[Fact]
	public void FirstAnalyticsListenerSurvivesLoadsAndLaterOnesRemoveThemselves() {
		Menu();
		// After a trip to scene 1 and back, the first analytics object must still exist and be the
		// only one. The session must have started once.
		var first = GameObject.Find("FlurryAnalytics");
		Application.LoadLevel(1);
		Game.Run(0.2f);
		Application.LoadLevel(0);
		Game.Run(0.2f);
		Assert.True(first);
		Assert.Equal(1, World.Count("FlurryAnalytics"));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(World.Log.ToString(), "session started"));
	}
}
