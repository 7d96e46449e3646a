using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in keeps one world per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new play session with the example's scenes, the game's printing caught in Log.</summary>
static class World {
	public static StringWriter Log;

	/// <summary>Builds the scene; its scripts wake in the next frame, so fields can be changed first.</summary>
	public static void Start(int scene, string culture = "en-US") {
		CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
		Host.Reset();
		Scenes.List();
		System.Console.SetOut(Log = new StringWriter());
		Application.LoadLevel(scene);
		Host.Frame();
	}

	/// <summary>A level without its falling animal, so that the points move only as a test makes them.</summary>
	public static void QuietLevel() {
		Start(1);
		Object.Destroy(GameObject.Find("Animal"));
		Game.Run(0.2f);
	}

	public static int Count(string name) => Host.Objects.Count(o => o.name == name);
	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
