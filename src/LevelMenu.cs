/*
 * Runs the in-level interface. It restores per-level help and next-button state from PlayerPrefs,
 * applies Globals.isPause to the cameras and HUD objects each frame, and turns touches on named
 * colliders into help paging, pausing, restarts and scene changes. When Globals.isLeverComplete or
 * Globals.isGameOver first becomes true, Update records progress, spawns the matching end menu and
 * calls ShowCompleteScreen once, guarded by endScreenShown. Keys follow the pattern "Lev<scene
 * index>_unlock", "_showhelp" and "_bestscore", the same keys MainMenu seeds on first run.
 * Returning to the menu goes through MenuItemController.Current.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {
	public GameObject plane;
	public GameObject GUIcamera;
	public GameObject GameplayCamera;
	public GameObject FlyCam;
	public GameObject Shkala;
	public GameObject menu;
	public GameObject Firework_prefab;
	public Transform Firework_position;
	public GameObject GameoverMenu;
	public GameObject WinMenu;
	/// <summary>
	/// Set once the win or game-over screen has been built, so the per-frame checks in Update don't
	/// build it again.
	/// </summary>
	bool endScreenShown;

	public Transform resume;
	public Transform [] next;
	public Transform [] Helpers;
	public Transform[] HelpersPage2;

	public GameObject CompleteScreen;

	public GameObject [] Stars;
	public Transform StarsPivot;
	public Vector3 StarsPoints = new Vector3(10,20,30);

	public GameObject MainGUI;
	/// <summary>
	/// Help page on screen: 0 hides all helpers, 1 shows Helpers, 2 shows HelpersPage2 (see
	/// HelpPageUpdate).
	/// </summary>
	int HelpPage = 1;

	void Start () {
		// Doubles game speed. Globals.isPause is a static member, so it is cleared here to keep a
		// pause from the previous scene from carrying over.
		Time.timeScale = 2f;
		Globals.isPause = false;


		// A stored showhelp of 0, written once the player has dismissed help, starts the level
		// with help hidden. A missing key or any other value keeps page 1.
		if (PlayerPrefs.HasKey ("Lev" + Application.loadedLevel.ToString() + "_showhelp")) {
			if (PlayerPrefs.GetInt ("Lev" + Application.loadedLevel.ToString () + "_showhelp") == 0) {
				HelpPage = 0;
			}
		}
		HelpPageUpdate (HelpPage);
		endScreenShown = false;
		CompleteScreen.SetActive (false);
		FlyCam.SetActive (false);
		// The next buttons are enabled only when the following scene's unlock key is 1 and the
		// scene index is not 12. Scene 4 also needs chapter23 at 1. If the key is missing or 0,
		// the buttons stay as the scene set them.
		if (Application.loadedLevel != 12) {
						if (PlayerPrefs.HasKey ("Lev" + (Application.loadedLevel + 1).ToString () + "_unlock")) {
								if (PlayerPrefs.GetInt ("Lev" + (Application.loadedLevel + 1).ToString () + "_unlock") == 1) {
									if(Application.loadedLevel != 4){
										UpdateNextButton (true);
									}else{ 
										if( PlayerPrefs.HasKey("chapter23") && PlayerPrefs.GetInt("chapter23") == 1){
											UpdateNextButton (true);
										}else{
											UpdateNextButton(false);
										}
									}

				
								}
						}
			
		}
	}

	void Update () {
		// Wraps the page past its last one: with a second page, 3 becomes 0; without one, 2
		// becomes 0. A tap on page 1 therefore closes help one frame after HelpPageUpdate(2) has
		// hidden Helpers.
		if (HelpersPage2.Length != 0) {
						if (HelpPage > 2) {
						HelpPage = 0;
						HelpPageUpdate (HelpPage);
				}
				} else {
						if (HelpersPage2.Length == 0 && HelpPage > 1) {
						HelpPage = 0;
						HelpPageUpdate (HelpPage);
			}
				}

		// While play runs, the pause flag decides which camera carries the MainCamera tag (and so
		// becomes Camera.main) and whether the pause plane or the HUD is visible. Once the end
		// screen is up, this block stops, leaving ShowCompleteScreen's layout in place.
		if (Globals.isGameOver == false && Globals.isLeverComplete == false) {
		if (Globals.isPause) {
			GUIcamera.tag = "MainCamera";
			GameplayCamera.tag = "Untagged";
			plane.SetActive (true);
			Shkala.SetActive (false);
			menu.SetActive (false);
			MainGUI.SetActive(false);
				} else {
			GUIcamera.tag = "Untagged";
			GameplayCamera.tag = "MainCamera";
			plane.SetActive (false);
			Shkala.SetActive (true);
			menu.SetActive (true);
			MainGUI.SetActive(true);
				}
		}


		if(Globals.isLeverComplete == true && endScreenShown == false){
						Instantiate(WinMenu,Firework_position.position, Quaternion.identity);
						// The next scene is unlocked before ShowCompleteScreen runs, so its
						// next-button check already sees the key at 1.
						if(Application.loadedLevel != 12){
						string value = "Lev" + (Application.loadedLevel + 1).ToString () + "_unlock";
						PlayerPrefs.SetInt(value, 1);//using playerprefs especialy because we have to save unlocking sublevels
			}
						if (PlayerPrefs.HasKey ("Lev" + Application.loadedLevel.ToString () + "_bestscore")) {
								int BestScore = PlayerPrefs.GetInt ("Lev" + Application.loadedLevel.ToString () + "_bestscore");
								// -1 is the seed from MainMenu.SetDefaultSystemChanges, so this is
								// the first completion. Scenes 4, 8 and 12 log an analytics event,
								// and the shot count becomes the first best score. The check below
								// does not write again, because -1 is never greater than a
								// non-negative count.
								if (BestScore == -1) {
										if(Application.loadedLevel == 4){
											FlurryAnalytics.Instance().LogEvent("Finish_1");
										}else{
											if(Application.loadedLevel == 8){
											FlurryAnalytics.Instance().LogEvent("Finish_2");
										}else{
											if(Application.loadedLevel == 12){
												FlurryAnalytics.Instance().LogEvent("FinishAll");
											}
										}
										}
										PlayerPrefs.SetInt ("Lev" + Application.loadedLevel.ToString () + "_bestscore", Globals.badshotcount);
						}
								// Fewer bad shots is better: a stored 7 and a new 5 stores 5,
								// while a new 9 keeps 7.
								if (BestScore > Globals.badshotcount) {
										PlayerPrefs.SetInt ("Lev" + Application.loadedLevel.ToString () + "_bestscore", Globals.badshotcount);
								
						}
				}
						ShowCompleteScreen ();
						endScreenShown = true;
				} else {
					if(Globals.isGameOver == true && endScreenShown == false){
					Instantiate (GameoverMenu, Firework_position.position, Quaternion.identity);
					ShowCompleteScreen ();
					endScreenShown = true;
			}
				}
		
		// Touches that begin handle help paging and the pause toggles. The block after this one
		// handles touches that end, for buttons that leave or reload the scene.
		if (Input.touchCount == 1) {
						if (Input.GetTouch (0).phase == TouchPhase.Began) {
								switch (GetName ()) {
								case "Helps":
										HelpPage++;
										HelpPageUpdate (HelpPage);
										// Writing 0 makes Start skip help on later loads of this
										// level.
										PlayerPrefs.SetInt ("Lev" + Application.loadedLevel.ToString () + "_showhelp", 0);
										break; 
								case "Help":
										HelpPage++;
										HelpPageUpdate (HelpPage);
										PlayerPrefs.SetInt ("Lev" + Application.loadedLevel.ToString () + "_showhelp", 0);
										break;
								// A touch that hits no collider also closes help.
								case null:
										HelpPage = 0;
										HelpPageUpdate (HelpPage);
										PlayerPrefs.SetInt ("Lev" + Application.loadedLevel.ToString () + "_showhelp", 0);
										break;
								case "GameMenu":

										Globals.isPause = true;
										break;
								case "Pause":

										Globals.isPause = false;
										break;
								}
						}
				}
		
		if (Input.touchCount == 1) {
						if (Input.GetTouch (0).phase == TouchPhase.Ended) {
								switch (GetName ()) {
								
								case "MainMenu":
									
				
										LoadMainMenu ("main");
										break;
								case "QUAROLIX":
										
										Globals.isPause = true;
					
										break;
								
								case "Next":
										Globals.isPause = false;
										// Loads the next build index; Restart reloads the current
										// one.
										Application.LoadLevel (Application.loadedLevel + 1);
					
										break;								
								case "Resume":
										Globals.isPause = false;
										break;
								case "Restart":
										Globals.isPause = false;
										Application.LoadLevel (Application.loadedLevel);
										break;
								case "SelectLevel":
										LoadMainMenu ("level");
										break;
								case "Shop":
									FlurryAnalytics.Instance().LogEvent("ShopButton");
									LoadMainMenu ("shop");
									break;
								}	 
						}
				}	
	}
	
	/// <summary>
	/// Casts a ray from GUIcamera through the first touch and returns the name of the object it
	/// hits, or null when nothing is hit. Update switches on these names, so renaming a button
	/// object breaks its case.
	/// </summary>
	string GetName()
	{
		Ray r = GUIcamera.camera.ScreenPointToRay(Input.GetTouch(0).position);
		RaycastHit hit;	
		if(Physics.Raycast(r, out hit))
			return hit.transform.name;
		return null;
	}
	
	void UpdateNextButton(bool value)
	{
		foreach (Transform item in next) 
		{
			item.gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// Values other than 0, 1 and 2 change nothing.
	/// </summary>
	void HelpPageUpdate(int hpNumber)
	{
		switch (hpNumber) {
						case 0:
								ShowHelp (Helpers, false);
								ShowHelp (HelpersPage2, false);
				break;
			case 1:
				ShowHelp (Helpers, true);
				ShowHelp (HelpersPage2, false);
				break;
			case 2:
				ShowHelp (Helpers, false);
				ShowHelp (HelpersPage2, true);
				break;
				}
	}

	void ShowHelp(Transform[] Helparray,  bool value)
	{
		foreach (Transform item in Helparray) 
		{
			item.gameObject.SetActive(value);
		}
	}
	

	/// <summary>
	/// Stores the target panel in MenuItemController.Current, which MainMenu.Update reads after
	/// scene 0 loads to move to that panel. Pause is cleared before leaving.
	/// </summary>
	void LoadMainMenu(string menu)
	{
		MenuItemController.Current = menu;
		Globals.isPause = false;
		Application.LoadLevel (0);
	}

	/// <summary>
	/// Spawns the star prefab two units above StarsPivot, parents it there and doubles its local
	/// scale.
	/// </summary>
	void GetStars (GameObject star) {
		GameObject NewStar =
			Instantiate (star, StarsPivot.position + new Vector3 (0, 2, 0), Quaternion.identity) as GameObject;
		NewStar.transform.parent = 	StarsPivot;
		NewStar.transform.localScale *= 2;
		Debug.Log ("GetStars() OK");

	}

	/// <summary>
	/// Picks a prefab by comparing badshotcount with the three thresholds; Stars needs four
	/// entries, indexed by stars earned. With (10,20,30): 0 to 10 gives Stars[3], 15 gives
	/// Stars[2], 25 gives Stars[1], and 31 or a negative count gives Stars[0].
	/// </summary>
	void AddStars() {

				if (Globals.badshotcount <= StarsPoints.x && Globals.badshotcount >= 0) {
						GetStars (Stars [3]);
						Debug.Log (" AddStars() 3");
				} else {
			if (Globals.badshotcount > StarsPoints.x && Globals.badshotcount <= StarsPoints.y) {
							GetStars (Stars [2]);
							Debug.Log (" AddStars() 2");
						}
			else{
				if (Globals.badshotcount > StarsPoints.y && Globals.badshotcount <= StarsPoints.z){
					GetStars (Stars [1]);
					Debug.Log (" AddStars() 1");
				}
				else{
					GetStars (Stars [0]);
					Debug.Log (" AddStars() 0");
				}
			}

			
				}
	}

	/// <summary>
	/// Repeats Start's next-button check, now after any unlock written in Update. It then switches
	/// the MainCamera tag to GUIcamera, hides the HUD and gameplay camera and enables FlyCam. Stars
	/// and fireworks appear only on a win.
	/// </summary>
	void ShowCompleteScreen()
	{
		if (Application.loadedLevel != 12) {
			if (PlayerPrefs.HasKey ("Lev" + (Application.loadedLevel + 1).ToString () + "_unlock")) {
				if (PlayerPrefs.GetInt ("Lev" + (Application.loadedLevel + 1).ToString () + "_unlock") == 1) {
					if(Application.loadedLevel != 4){
						UpdateNextButton (true);
					}else{
						
						if(PlayerPrefs.HasKey("chapter23") && PlayerPrefs.GetInt("chapter23") == 1){
							UpdateNextButton (true);
						}else{
							UpdateNextButton(false);
						}
					}
					
					
				}
			}
			
		}
		GUIcamera.tag = "MainCamera";
		GameplayCamera.tag = "Untagged";
		CompleteScreen.SetActive (true);
		Shkala.SetActive (false);
		FlyCam.SetActive (true);
		GameplayCamera.SetActive (false);
		MainGUI.SetActive(false);
		if (Globals.isLeverComplete) {
						AddStars ();
			Instantiate (Firework_prefab, Firework_position.position, Quaternion.identity);
				}
		Debug.Log ("ShowCompleteScreen OK GP " + Globals.badshotcount);

	}
	
	

}
