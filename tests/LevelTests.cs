/*
 * Drives level scenes started by World.Start and checks LevelMenu and the level globals. Covered
 * here are the help pages and their saved choice, the in-game menu pausing play and the timer, and
 * winning once LevelPoints passes 100. Also checked are stars and best score from badshotcount,
 * chapter-end analytics events, losing below zero points, and the gauge, timers and purchase hint.
 * Win writes the globals directly instead of playing, so each test fixes the bad-shot count
 * exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// Starts scene `level` and returns the LevelMenu component on the object named LevelMenu.
	/// </summary>
	static LevelMenu Level(int level = 1) {
		World.Start(level);
		return World.Find<LevelMenu>("LevelMenu");
	}

	/// <summary>
	/// Runs the level for 0.2 first, then sets the bad shots and a score of 101, one over the 100
	/// that PointsOverAHundredWinTheLevelOnce shows is not enough. The further 0.5 must bring the
	/// win.
	/// </summary>
	static void Win(int badShots) {
		Game.Run(0.2f);
		Globals.badshotcount = badShots;
		Globals.LevelPoints = 101;
		Game.Run(0.5f);
	}

	/// <summary>
	/// Only the first element is looked at: a page counts as shown when that transform's object is
	/// active.
	/// </summary>
	static bool Shown(Transform[] page) => page[0].gameObject.activeSelf;

	[Fact]
	public void HelpPagesOnAndItsChoiceIsSaved() {
		var menu = Level();
		Game.Run(0.2f);
		Assert.True(Shown(menu.Helpers) && !Shown(menu.HelpersPage2));
		Assert.True(Game.Tap("Help"));
		Assert.True(!Shown(menu.Helpers) && Shown(menu.HelpersPage2));
		// The tap on Help already stored 0 under Lev1_showhelp. The reload at the end shows that
		// the saved 0 keeps the first page hidden on the next start.
		Assert.Equal(0, PlayerPrefs.GetInt("Lev1_showhelp"));
		Assert.True(Game.Tap("Helps"));
		Assert.False(Shown(menu.Helpers) || Shown(menu.HelpersPage2));
		// The reload builds a new LevelMenu, so it is looked up again rather than read from menu.
		Application.LoadLevel(1);
		Game.Run(0.2f);
		Assert.False(Shown(World.Find<LevelMenu>("LevelMenu").Helpers));
	}

	[Fact]
	public void HelpWithoutASecondPageAndATapOnNothing() {
		var menu = Level();
		// With an empty second page, a tap on Help must simply close the first page.
		menu.HelpersPage2 = new Transform[0];
		Game.Run(0.2f);
		Game.Tap("Help");
		Assert.False(Shown(menu.Helpers));
		// Writing 1 back before the reload brings the first help page up again.
		PlayerPrefs.SetInt("Lev1_showhelp", 1);
		Application.LoadLevel(1);
		Game.Run(0.2f);
		menu = World.Find<LevelMenu>("LevelMenu");
		Assert.True(Shown(menu.Helpers));
		// A touch at screen point (5, 5), which the test name treats as a tap on nothing, must
		// close both pages as well.
		Host.Touch(new Vector3(5, 5, 0));
		Game.Run(0.1f);
		Assert.False(Shown(menu.Helpers) || Shown(menu.HelpersPage2));
	}

	[Fact]
	public void GameMenuPausesTheLevelAndStopsTheTimer() {
		var menu = Level();
		var timer = Scenes.Make("Timer").AddComponent<Timer>();
		(timer.isEnabled, timer.Output) = (true, timer.gameObject.AddComponent<TextMesh>());
		Game.Run(0.2f);
		// The loop runs twice: it leaves the menu first by Resume, then by tapping Pause. Both
		// ways back must restore the same cameras and objects.
		foreach (string resume in new[] { "Resume", "Pause" }) {
			Assert.True(Game.Tap("GameMenu"));
			// While the menu is open, the MainCamera tag moves from GameplayCamera to GUIcamera.
			// Resuming moves it back.
			Assert.Equal(("MainCamera", "Untagged"), (menu.GUIcamera.tag, menu.GameplayCamera.tag));
			Assert.True(menu.plane.activeSelf);
			Assert.False(menu.Shkala.activeSelf || menu.menu.activeSelf || menu.MainGUI.activeSelf);
			// The timer text is recorded and must stay the same over 2 with the menu open. Over
			// the same span after resuming it must change.
			string shown = timer.Output.text;
			Game.Run(2);
			Assert.Equal(shown, timer.Output.text);
			Assert.True(Game.Tap(resume));
			Game.Run(2);
			Assert.NotEqual(shown, timer.Output.text);
			Assert.Equal(("Untagged", "MainCamera"), (menu.GUIcamera.tag, menu.GameplayCamera.tag));
			Assert.False(menu.plane.activeSelf);
			Assert.True(menu.Shkala.activeSelf && menu.menu.activeSelf && menu.MainGUI.activeSelf);
		}
	}

	[Fact]
	public void PointsOverAHundredWinTheLevelOnce() {
		var menu = Level();
		// -1 marks a level with no best score yet, the value MenuTests sees written on first
		// launch.
		PlayerPrefs.SetInt("Lev1_bestscore", -1);
		Game.Run(0.2f);
		// Exactly 100 points must not complete the level; only more than 100 does.
		Globals.LevelPoints = 100;
		Game.Run(0.2f);
		Assert.False(Globals.isLeverComplete);
		Win(8);
		// One WinMenu and one Firework clone show that the win is handled once, although the level
		// keeps running after it.
		Assert.Equal((1, 1), (World.Count("WinMenu(Clone)"), World.Count("Firework(Clone)")));
		// Winning level 1 unlocks level 2. From -1, the 8 bad shots become the best score.
		Assert.Equal((1, 8), (PlayerPrefs.GetInt("Lev2_unlock"), PlayerPrefs.GetInt("Lev1_bestscore")));
		Assert.Equal(1, menu.StarsPivot.childCount);
		Assert.True(menu.CompleteScreen.activeSelf && menu.next[0].gameObject.activeSelf);
		Assert.False(menu.GameplayCamera.activeSelf || menu.MainGUI.activeSelf);
	}

	[Theory]
	[InlineData(10, "Stars3")]
	[InlineData(20, "Stars2")]
	[InlineData(30, "Stars1")]
	[InlineData(31, "Stars0")]
	public void StarsFollowTheBadShots(int badShots, string stars) {
		var menu = Level();
		Win(badShots);
		// GetComponentsInChildren also returns StarsPivot's own transform, so that one is filtered
		// out. Single then demands exactly one stars clone under the pivot.
		Assert.Equal(stars + "(Clone)", menu.StarsPivot.GetComponentsInChildren<Transform>().Single(t => t != menu.StarsPivot).name);
	}

	[Fact]
	public void BestScoreIsWrittenOnTheFirstWinAndLoweredOnBetterOnes() {
		Level(4);
		PlayerPrefs.SetInt("Lev4_bestscore", -1);
		// Three wins on level 4. The 7 is written over -1, the 5 lowers it, and the 9 is worse and
		// leaves 5.
		foreach (var (badShots, best) in new[] { (7, 7), (5, 5), (9, 5) }) {
			Win(badShots);
			Assert.Equal(best, PlayerPrefs.GetInt("Lev4_bestscore"));
			Application.LoadLevel(4);
			Host.Frame();
		}
		// Level 4 logs Finish_1 (see the theory below), and the single match means only the first
		// of the three wins logs it.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(World.Log.ToString(), "event Finish_1"));
	}

	[Theory]
	[InlineData(8, "Finish_2")]
	[InlineData(12, "FinishAll")]
	[InlineData(3, null)]
	public void FirstWinsOfChapterEndsLogTheirEvents(int level, string analytics) {
		Level(level);
		// Resetting the best score to -1 makes this count as the first win of the level.
		PlayerPrefs.SetInt("Lev" + level + "_bestscore", -1);
		Win(0);
		string log = World.Log.ToString();
		// The named event must appear and neither of the other two may. With null, none of the
		// three may appear.
		foreach (string name in new[] { "Finish_1", "Finish_2", "FinishAll" })
			Assert.Equal(name == analytics, log.Contains("event " + name));
	}

	[Theory]
	[InlineData(4, 0, false)]
	[InlineData(4, 1, true)]
	[InlineData(12, 1, false)]
	public void NextShowsUnlessTheLastLevelOrAClosedChapter(int level, int chapter23, bool next) {
		var menu = Level(level);
		// chapter23 is written after the level starts and before the win. Level 4 shows Next only
		// when it is 1, and level 12 never shows Next.
		PlayerPrefs.SetInt("chapter23", chapter23);
		Win(0);
		Assert.Equal(next, menu.next[0].gameObject.activeSelf);
		// No win, not even on level 12, may create an unlock key for a level 13.
		Assert.False(PlayerPrefs.HasKey("Lev13_unlock"));
	}

	[Fact]
	public void PointsBelowZeroEndTheGameOnceWithoutStars() {
		var menu = Level();
		Game.Run(0.2f);
		// Any value below zero ends the game, and the level then sets LevelPoints back to 0.
		Globals.LevelPoints = -1;
		Game.Run(0.5f);
		Assert.True(Globals.isGameOver);
		Assert.Equal(0, Globals.LevelPoints);
		// Game over creates one GameoverMenu, no WinMenu and no stars. It still shows
		// CompleteScreen, but with Next hidden.
		Assert.Equal((1, 0, 0), (World.Count("GameoverMenu(Clone)"), World.Count("WinMenu(Clone)"), menu.StarsPivot.childCount));
		Assert.True(menu.CompleteScreen.activeSelf);
		Assert.False(menu.next[0].gameObject.activeSelf);
	}

	[Fact]
	public void GaugeAndTimersFollowThePointsAndTheTime() {
		Host.Reset();
		var gauge = Scenes.Make("Arrow").AddComponent<Shaka_update>();
		// The three readings lie on x = (50 − points) × 0.072. For example, 100 points gives −50 ×
		// 0.072 = −3.6.
		foreach (var (points, x) in new[] { (100, -3.6f), (50, 0f), (0, 3.6f) }) {
			Globals.LevelPoints = points;
			Host.Frame();
			Assert.Equal(x, gauge.transform.localPosition.x, 4);
		}
		var timer = Scenes.Make("Timer").AddComponent<Timer>();
		(timer.isEnabled, timer.Output) = (true, timer.gameObject.AddComponent<TextMesh>());
		var countdown = Scenes.Make("Countdown").AddComponent<ReverseTimer>();
		countdown.count = 3;
		// The frame lets the countdown start before isOn is set.
		Host.Frame();
		countdown.isOn = true;
		Game.Run(2.5f);
		// After 2.5 the countdown from 3 shows 0 but has not yet set GameOver. The extra 0.6 sets
		// it, so GameOver comes only after the full count.
		Assert.Equal(("59", 0, false), (timer.Output.text, countdown.timer, countdown.GameOver));
		Game.Run(0.6f);
		Assert.True(countdown.GameOver);
		// After just over 118 in all, the level is not complete. After just over 121 the timer
		// shows 0 and the level is complete.
		Game.Run(115);
		Assert.False(Globals.isLeverComplete);
		Game.Run(3);
		Assert.Equal(("0", true), (timer.Output.text, Globals.isLeverComplete));
	}

	[Fact]
	public void PurchaseHintHidesOnceTheChapterIsBought() {
		Host.Reset();
		var shown = Scenes.Make("Hint");
		shown.AddComponent<NextButtonAval>();
		// The first hint runs a frame before chapter23 is set and stays active through a later
		// frame. The second is created after the key is set and hides.
		Host.Frame();
		PlayerPrefs.SetInt("chapter23", 1);
		var hidden = Scenes.Make("Hint");
		hidden.AddComponent<NextButtonAval>();
		Host.Frame();
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf);
	}
}
