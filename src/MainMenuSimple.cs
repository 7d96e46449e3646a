/*
 * Draws an immediate-mode button menu whose page is chosen by the CurrentMenu string. The main
 * page's Play button switches to the level list, and the level list loads a scene by build index
 * or goes back. Buttons are stacked 50 pixels apart starting at y 60.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class MainMenuSimple : MonoBehaviour {
	//For level select
	public int CurrentLevelID = 0;
	public bool MenuEnabled = true;
	/// <summary>
	/// Holds "MainMenu", "Levels" or "EndLevel"; any other value draws no page.
	/// </summary>
	string CurrentMenu = "MainMenu";
	
	/// <summary>
	/// OnGUI can run several times per frame, but GUI.Button returns true only on the click event,
	/// so each branch acts once per click.
	/// </summary>
	void OnGUI () {
		if(MenuEnabled){
			if(CurrentMenu == "MainMenu"){
				// Rect x is Screen.width/2, so the button's left edge, not its centre, sits at
				// mid-screen; on a 1024-pixel-wide screen it spans 512 to 662.
				if (GUI.Button (new Rect (Screen.width/2, 60, 150,40), "Play")) {
					CurrentMenu = "Levels";
				}
				if (GUI.Button (new Rect (Screen.width/2, 110, 150,40), "Help")) {
				}
				if (GUI.Button (new Rect (Screen.width/2, 160,150,40), "Shop")) {
				}
				if (GUI.Button (new Rect (Screen.width/2, 210,150,40), "Chart")) {
				}
			} else if(CurrentMenu == "Levels"){
				if (GUI.Button (new Rect (Screen.width/2, 60, 150,40), "1-1 (works)")) {
					// Scene indices follow button order: 1-1 to 1-4 load 1 to 4, Bonus1 loads 5,
					// 2-1 to 2-4 load 6 to 9, Bonus2 loads 10, 3-1 to 3-3 load 11 to 13, and Final
					// loads 14.
					Application.LoadLevel(1);
				}
				if (GUI.Button (new Rect (Screen.width/2, 110, 150,40), "1-2 (works)")) {
					Application.LoadLevel(2);
				}
				if (GUI.Button (new Rect (Screen.width/2, 160,150,40), "1-3 (works)")) {
					Application.LoadLevel(3);
				}
				if (GUI.Button (new Rect (Screen.width/2, 210,150,40), "1-4 (works)")) {
					Application.LoadLevel(4);
				}
				if (GUI.Button (new Rect (Screen.width/2, 260,150,40), "Bonus1 (Blocked)")) {
					Application.LoadLevel(5);
				}
				if (GUI.Button (new Rect (Screen.width/2, 310, 150,40), "2-1 (works)")) {
					Application.LoadLevel(6);
				}
				if (GUI.Button (new Rect (Screen.width/2, 360, 150,40), "2-2 (works)")) {
					Application.LoadLevel(7);
				}
				if (GUI.Button (new Rect (Screen.width/2, 410,150,40), "2-3 (works)")) {
					Application.LoadLevel(8);
				}
				if (GUI.Button (new Rect (Screen.width/2, 460,150,40), "2-4 (works)")) {
					Application.LoadLevel(9);
				}
				if (GUI.Button (new Rect (Screen.width/2, 510,150,40), "Bonus2 (Blocked)")) {
					Application.LoadLevel(10);
				}
				if (GUI.Button (new Rect (Screen.width/2, 560, 150,40), "3-1 (Blocked)")) {
					Application.LoadLevel(11);
				}
				if (GUI.Button (new Rect (Screen.width/2, 610, 150,40), "3-2 (Blocked)")) {
					Application.LoadLevel(12);
				}
				if (GUI.Button (new Rect (Screen.width/2, 660,150,40), "3-3 (Blocked)")) {
					Application.LoadLevel(13);
				}
				if (GUI.Button (new Rect (Screen.width/2, 710,150,40), "Final (Blocked)")) {
					Application.LoadLevel(14);
				}
				if (GUI.Button (new Rect (Screen.width/2, 760,150,40), "Back")) {
					CurrentMenu = "MainMenu";
				}
			} else if(CurrentMenu == "EndLevel"){
				if (GUI.Button (new Rect (Screen.width/2, 60, 150,40), "Play next")) {
				}
				if (GUI.Button (new Rect (Screen.width/2, 110, 150,40), "Restart")) {
				}
				if (GUI.Button (new Rect (Screen.width/2, 160,150,40), "Levels")) {
				}
				if (GUI.Button (new Rect (Screen.width/2, 210,150,40), "Main Menu")) {
				}
			}
		}
	}
}
