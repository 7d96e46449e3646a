using UnityEngine;

/// <summary>
/// Sits in scene 0 and holds the menu state that outlives scene loads: the panel MainMenu shows
/// ("main", "level", "shop", "quarolix" or "preloader") and whether a level load is under way.
/// </summary>
public class MenuItemController : MonoBehaviour {
	public static string Current = "main";
	public static bool Loading = false;

	void Awake(){
		// Scene 0 has just loaded, so no level load is under way and the menu answers taps again.
		Loading = false;
	}
}
