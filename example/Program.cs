// The host's part, in place of Unity: the build's scenes made of blank placeholders (objects and
// components only), frames run, and the screen touched where the named objects show.
//   dotnet run --project example -- NAME...   (Play 1 when none are given)
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main relies on this order: the scene builders are registered, then LoadLevel(0) only queues
/// scene 0. Game.Run(1) then builds it at the end of its first frame, so the menu exists before the
/// first tap. Each name is tapped in turn, and then 3 more seconds of frames run so that a level
/// load started by the tap can finish before the state is printed.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Scenes.List();
		Application.LoadLevel(0);
		Game.Run(1);
		// With no arguments, the default taps "Play" and then "1", which is a button in the
		// 4-column grid on the panel at x = 20.
		foreach (string name in args.Length > 0 ? args : new[] { "Play", "1" }) {
			bool touched = Game.Tap(name);
			Game.Run(3);
			// The printed level, menu panel and points are static state, read after the 3 seconds
			// have run.
			Console.WriteLine($"{name}: {(touched ? "touched" : "not on screen")}; level {Application.loadedLevel}, " +
				$"menu {MenuItemController.Current}, points {Globals.LevelPoints}");
		}
	}
}

public static class Game {
	/// <summary>
	/// One frame is 1/30 of a second, about 0.0333 s, against a fixed step of 0.02 s. So frames run
	/// one or two FixedUpdates in turn: the first owes 0.0333 and runs one step, leaving 0.0133;
	/// the second owes 0.0467 and runs two, leaving 0.0067.
	/// </summary>
	public const float FrameTime = 1f / 30;

	public static void Run(float seconds) {
		// The time is summed in floats, so one second comes to about 30 frames and three seconds
		// to about 90; the last step may add one frame.
		for (float t = 0; t < seconds; t += FrameTime) Host.Frame(FrameTime);
	}

	/// <summary>Touches the on-screen object of that name (through the GUI camera in a level) and runs
	/// the touch's frames: Began, Ended, and the one after.</summary>
	public static bool Tap(string name) {
		// In the menu scene, Camera.main finds the camera tagged MainCamera (MenuCamera). In a
		// level, the overlay buttons sit around x = 1000 in front of GUICamera, so that camera
		// projects them instead.
		Camera eye = Application.loadedLevel == 0 ? Camera.main : GameObject.Find("GUICamera").camera;
		// Several objects share a name: "Back" is on three menu panels, and "SelectLevel" and
		// "Restart" appear in more than one overlay column. The first one in creation order that
		// projects inside the screen gets the touch.
		foreach (var o in Host.Objects.Where(o => o.name == name)) {
			Vector3 p = eye.WorldToScreenPoint(o.transform.position);
			// z > 0 means the point is in front of the camera; x and y must fall inside the
			// screen, 1280 by 720 after a Host reset.
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) {
				Host.Touch(p);
				// The touch starts at stage 1. Frame 1 moves it to Began, frame 2 to Ended (when
				// GUI.Button fires), and frame 3 wraps it to 0, so the touch is gone before Tap
				// returns.
				for (int frame = 0; frame < 3; frame++) Host.Frame(FrameTime);
				return true;
			}
		}
		// When nothing matching is on screen, no touch is made and no frames run here; Main still
		// runs its 3 seconds.
		return false;
	}
}

public static class Scenes {
	/// <summary>
	/// Each continent name serves as both the object name and the tag, and the array index fixes
	/// its place on the planet in Level.
	/// </summary>
	static readonly string[] Continents = { "Africa", "Eurasia", "SAmerica", "UAmerica", "Australia", "Antarctida" };

	/// <summary>The build: 0 the main menu, 1 to 12 one level layout.</summary>
	public static void List() {
		Host.Scenes[0] = Menu;
		// Indices 1 to 12 all share one builder; loading any other index only prints that it is
		// not in the build.
		for (int i = 1; i <= 12; i++) Host.Scenes[i] = Level;
	}

	/// <summary>The main menu: panels 20 units apart, the menu camera 10 units in front of the shown one.</summary>
	public static void Menu() {
		var camera = MakeCamera("MenuCamera", new Vector3(0, 0, -10));
		// The tag makes this camera Camera.main, which Game.Tap uses in scene 0.
		camera.tag = "MainCamera";
		var menu = camera.AddComponent<MainMenu>();
		Make("MenuItemController").AddComponent<MenuItemController>();
		Make("AudioListener").AddComponent<AudioListenerController>();
		Make("FlurryAnalytics").AddComponent<FlurryAnalyticsListener>();
		var billing = Make("IAB");
		menu.ShopManager = billing.AddComponent<IABUIManager>();
		menu.SKL = billing.AddComponent<GoogleIABEventListener>();

		string[] anchors = { "mainmenu", "LevelChange", "Shop", "QUAROLIX", "Preloader", "Helps" };
		// Panel i is anchored at x = 20 * i: mainmenu 0, LevelChange 20, Shop 40, QUAROLIX 60,
		// Preloader 80 and Helps 100. The button grids below and the Loading text use the same x
		// values but no parent, so they sit at z = 0 beside their anchors.
		var panels = anchors.Select((name, i) => Make(name, new Vector3(20 * i, 0, -10)).transform).ToArray();
		(menu.mainmenu, menu.LevelChange, menu.Shop, menu.QUAROLIX, menu.Preloader, menu.Helps) =
			(panels[0], panels[1], panels[2], panels[3], panels[4], panels[5]);

		// A single column centres on x = 0, with rows going down 1.5 units: Play at y 4, Shop 2.5,
		// QUAROLIX 1 and rateUs -0.5.
		Grid(0, 1, "Play", "Shop", "QUAROLIX", "rateUs");
		var options = Button("Options", new Vector3(-8, -3, 0));
		// The groups are children of Options at (-8, -3), so Opt_Lang lands at world x -6 and
		// Opt_Sound at -4. Both buttons in each group sit on the group's own origin and overlap.
		menu.Opt_Lang = Make("Opt_Lang", new Vector3(2, 0, 0), options.transform);
		menu.rus = Button("Rus", Vector3.zero, menu.Opt_Lang.transform).transform;
		menu.eng = Button("Eng", Vector3.zero, menu.Opt_Lang.transform).transform;
		menu.Opt_Lang_off_pos = Make("Opt_Lang_off_pos", new Vector3(0.6f, 0, 0), menu.Opt_Lang.transform).transform;
		menu.Opt_Sound = Make("Opt_Sound", new Vector3(4, 0, 0), options.transform);
		menu.Son = Button("SoundOn", Vector3.zero, menu.Opt_Sound.transform).transform;
		menu.Soff = Button("SoundOff", Vector3.zero, menu.Opt_Sound.transform).transform;
		menu.Opt_Sound_off_pos = Make("Opt_Sound_off_pos", new Vector3(0.6f, 0, 0), menu.Opt_Sound.transform).transform;
		var info = Button("Info", new Vector3(-8, -4.5f, 0));
		menu.FB_Link = Button("FB_link", new Vector3(2, 0, 0), info.transform);
		menu.VK_Link = Button("VK_link", new Vector3(4, 0, 0), info.transform);
		menu.QUAROLIX_Link = Button("QUAROLIX_link", new Vector3(6, 0, 0), info.transform);

		// Thirteen names in 4 columns around x = 20 give column x values of 15.5, 18.5, 21.5 and
		// 24.5 and rows at y 4, 2.5, 1 and -0.5. "Back" (i = 12) lands at (15.5, -0.5).
		Grid(20, 4, Enumerable.Range(1, 12).Select(i => i.ToString()).Append("Back").ToArray());
		Grid(40, 4, "buy_button", "restore_button", "PurchaseEvent", "Back");
		Grid(60, 4, "QUAROLIX_benny", "QUAROLIX_memory", "QUAROLIX_slogenie", "QUAROLIX_ymnogenie", "QUAROLIX_kyza",
			"QUAROLIX_skorogovRUS", "QUAROLIX_skorogovENG", "QUAROLIX_sagan", "QUAROLIX_raskras", "Back");
		menu.Loading = Make("Loading", new Vector3(80, 0, 0)).AddComponent<TextMesh>();
	}

	/// <summary>A level: the planet with its continents and Moon, one animal falling toward Africa, and
	/// the level overlay seen by the GUI camera at x = 1000.</summary>
	public static void Level() {
		// This camera sits 25 units back and 6 up; the x rotation of 10 degrees turns its forward
		// axis slightly downward toward the planet at the origin.
		var gameplay = MakeCamera("GameplayCamera", new Vector3(0, 6, -25));
		gameplay.tag = "MainCamera";
		gameplay.transform.rotation = Quaternion.Euler(10, 0, 0);
		var gui = MakeCamera("GUICamera", new Vector3(1000, 0, -10));
		var fly = MakeCamera("FlyCam", new Vector3(0, 6, -25));

		var planet = Make("Planet");
		planet.tag = "Ocean";
		// The planet sphere has radius 5, so surface points lie 5 units from the origin.
		planet.AddComponent<SphereCollider>().radius = 5;
		for (int i = 0; i < Continents.Length; i++) {
			// Africa (i = 0) points straight up. Every other continent is tilted 50 degrees from
			// up and turned 72 * i degrees about y, so Antarctida's 360 comes out the same as a
			// turn of 0. Scaling by 5 below puts each box on the sphere's surface.
			Vector3 up = Quaternion.Euler(i == 0 ? 0 : 50, 72 * i, 0) * Vector3.up;
			var land = Make(Continents[i], up * 5, planet.transform);
			// The box is turned so its own up axis points out from the planet along the same
			// direction.
			land.transform.rotation = Quaternion.FromToRotation(Vector3.up, up);
			land.tag = Continents[i];
			land.layer = 10;
			land.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
		}
		var moon = Make("Moon", new Vector3(14, 8, 0));
		moon.tag = "Moon";
		moon.AddComponent<SphereCollider>().radius = 1.5f;
		moon.AddComponent<MoonRotation>();

		var grounded = Make("GroundedAnimal");
		var condition = grounded.AddComponent<AnimalCondition>();
		(condition.Africa, condition.Eurasia, condition.SAmerica, condition.UAmerica, condition.Australia, condition.Antarctida) = (1, 0, 2, 3, 1, 2);
		condition.con_good = Marker("con_good");
		condition.con_net = Marker("con_net");
		condition.con_bad = Marker("con_bad");
		condition.flash = Effect("flash");
		condition.DeadAudio = Sound("DeadAudio");
		grounded.AddComponent<AnimalOnGroundHit>();
		grounded.AddComponent<Rigidbody>();
		Make("AI", Vector3.zero, grounded.transform).AddComponent<AnimalAI>();

		// The animal starts 14 units up, 9 above the top of the sphere where Africa sits, and
		// falls at 2 units per second.
		var animal = Make("Animal", new Vector3(0, 14, 0));
		animal.tag = "Animal";
		animal.AddComponent<Rigidbody>().velocity = new Vector3(0, -2, 0);
		animal.AddComponent<SphereCollider>();
		var flight = animal.AddComponent<AnimalFlyController>();
		// The template is marked a prefab only after all its components and markers are set, so it
		// and its AI child get no frame calls and serve as the template.
		flight.OnGroundAnimal = Host.Prefab(grounded);
		flight.WaterFont = Effect("WaterFont");
		flight.GroundFont = Effect("GroundFont");
		(flight.SplashAudio, flight.HitAudio, flight.OtherHitAudio, flight.OutAudio) = (Sound("SplashAudio"), Sound("HitAudio"), Sound("OtherHitAudio"), Sound("OutAudio"));
		flight.IconPrefab = Prefab("Icon");

		var levelMenu = Make("LevelMenu").AddComponent<LevelMenu>();
		(levelMenu.GUIcamera, levelMenu.GameplayCamera, levelMenu.FlyCam) = (gui, gameplay, fly);
		levelMenu.Shkala = Make("Shkala", new Vector3(1000, -4.5f, 0));
		Make("Arrow", Vector3.zero, levelMenu.Shkala.transform).AddComponent<Shaka_update>();
		var globals = Make("Globals").AddComponent<Globals>();
		globals.PlanetGO = planet.transform;
		globals.Skala_l = Make("Skala_l", new Vector3(-3.6f, 0, 0), levelMenu.Shkala.transform).transform;
		globals.Skala_r = Make("Skala_r", new Vector3(3.6f, 0, 0), levelMenu.Shkala.transform).transform;

		levelMenu.menu = Make("menu", new Vector3(1000, 0, 0));
		Button("GameMenu", new Vector3(8, 4.5f, 0), levelMenu.menu.transform);
		levelMenu.MainGUI = Make("MainGUI", new Vector3(1000, 0, 0));
		globals.IconPivot = Make("IconPivot", new Vector3(-8, 4.5f, 0), levelMenu.MainGUI.transform).transform;
		Column(levelMenu.MainGUI, 8, "Restart", "SelectLevel");
		levelMenu.plane = Make("PausePlane", new Vector3(1000, 0, 0));
		// Six buttons run down from y = 3 in steps of 1.5, and index 1 is Resume.
		levelMenu.resume = Column(levelMenu.plane, 2, "Pause", "Resume", "SelectLevel", "MainMenu", "Shop", "QUAROLIX")[1].transform;
		levelMenu.CompleteScreen = Make("CompleteScreen", new Vector3(1000, 0, 0));
		// Next is made and then switched off, so it only appears once something activates it.
		var next = Column(levelMenu.CompleteScreen, 5, "Next", "Restart", "SelectLevel", "MainMenu", "Shop")[0];
		next.SetActive(false);
		levelMenu.next = new[] { next.transform };
		levelMenu.Helpers = new[] { Page("Help") };
		levelMenu.HelpersPage2 = new[] { Page("Helps") };
		levelMenu.StarsPivot = Make("StarsPivot", new Vector3(1000, 4.5f, 0)).transform;
		// This makes four star prefabs, named Stars0 to Stars3.
		levelMenu.Stars = Enumerable.Range(0, 4).Select(i => Prefab("Stars" + i)).ToArray();
		levelMenu.Firework_prefab = Prefab("Firework");
		levelMenu.Firework_position = Make("Firework_position", new Vector3(0, 10, 0)).transform;
		levelMenu.WinMenu = Prefab("WinMenu");
		levelMenu.GameoverMenu = Prefab("GameoverMenu");
	}

	/// <summary>A blank placeholder: a named object at a place local to its parent, if any.</summary>
	public static GameObject Make(string name, Vector3 position = default, Transform parent = null) {
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = position;
		return o;
	}

	/// <summary>A blank placeholder taken out of the scene as a prefab.</summary>
	public static GameObject Prefab(string name) => Host.Prefab(Make(name));

	static GameObject MakeCamera(string name, Vector3 position) {
		var o = Make(name, position);
		o.AddComponent<Camera>();
		return o;
	}

	static GameObject Button(string name, Vector3 position, Transform parent = null) {
		var o = Make(name, position, parent);
		// Game.Tap aims at the object's position only; the box gives each button a collider 1.6 by
		// 1 units across.
		o.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1, 0.2f);
		return o;
	}

	/// <summary>Buttons in rows of the given width on the menu panel at x.</summary>
	static void Grid(float x, int columns, params string[] names) {
		// Columns are centred on x with 3 units between them, and rows go down from y = 4 in steps
		// of 1.5. For the shop grid at x = 40 with 4 columns, the buttons land at x 35.5, 38.5,
		// 41.5 and 44.5.
		for (int i = 0; i < names.Length; i++) Button(names[i], new Vector3(x - 1.5f * (columns - 1) + 3 * (i % columns), 4 - 1.5f * (i / columns), 0));
	}

	static GameObject[] Column(GameObject parent, float x, params string[] names) =>
		names.Select((name, i) => Button(name, new Vector3(x, 3 - 1.5f * i, 0), parent.transform)).ToArray();

	static Transform Page(string name) {
		// Help pages sit at x = 995, 5 units left of the overlay centre, with a 4 by 4 collider.
		var o = Make(name, new Vector3(995, 0, 0));
		o.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.2f);
		return o.transform;
	}

	static GameObject Marker(string name) {
		var o = Make(name);
		o.AddComponent<ConditionPlane>();
		// The marker becomes a prefab, so only clones of it take part in frames.
		return Host.Prefab(o);
	}

	static GameObject Effect(string name) {
		var o = Make(name);
		var particles = o.AddComponent<ParticleSystem>();
		(particles.loop, particles.duration) = (false, 1);
		o.AddComponent<CFX_AutoDestructShuriken>();
		return Host.Prefab(o);
	}

	static GameObject Sound(string name) {
		var o = Make(name);
		// isPlaying stays true for 1 second after Play. Since playOnAwake is on by default, each
		// clone starts playing as soon as it is awoken.
		o.AddComponent<AudioSource>().clipLength = 1;
		o.AddComponent<PlayOneShot>();
		return Host.Prefab(o);
	}
}
