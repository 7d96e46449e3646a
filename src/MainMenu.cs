/*
 * Drives the menu scene. Awake seeds PlayerPrefs on a first launch and records the resting
 * positions of the options and link buttons; Start then reads language and sound and moves those
 * buttons to their collapsed spot. Each frame, Update eases both button groups toward open or
 * closed, moves this object to the panel named by MenuItemController.Current, and acts on a
 * finished touch by the name of the object hit. Level buttons start LoadLevel, which shows the
 * preloader panel and loads the scene asynchronously while LateUpdate prints progress. LevelMenu
 * sets MenuItemController.Current before loading scene 0, which picks the panel the menu opens on.
 */
using UnityEngine;
using System.Collections;
public class MainMenu : MonoBehaviour {

	public IABUIManager ShopManager;
	public bool isTest;
	
	public Transform mainmenu;
	public Transform LevelChange;
	public Transform Shop;
	public Transform Helps;
	public Transform QUAROLIX;
	public Transform Preloader;
	
	public GameObject Opt_Lang;
	public GameObject Opt_Sound;
	
	public GameObject QUAROLIX_Link;
	public GameObject VK_Link;
	public GameObject FB_Link;
	
	public Transform Opt_Lang_off_pos;
	public Transform Opt_Sound_off_pos;
	public Transform rus;
	public Transform eng;
	public Transform Son;
	public Transform Soff;

	 /// <summary>
	 /// Whether the options and link groups should be open; Update eases each group toward the
	 /// matching target.
	 /// </summary>
	 bool optionmenu = false;
	 bool linkmenu = false;

	 bool Prequested;
	
	
	public TextMesh Loading;
	int lang;
	int sound;
	string CurrentMenu;
	public GoogleIABEventListener SKL;
	
	Vector3 LangStartPos;
	Vector3 SoundStartPos; 
	Vector3 FBStartPos;
	Vector3 VKStartPos;
	Vector3 QUAROLIXStartPos;
	/// <summary>
	/// Handle of the running async scene load; it is null until LoadLevel starts, and LateUpdate
	/// checks for that.
	/// </summary>
	AsyncOperation async;
	
	// Use for initialization 
	void Awake()
	{
		// The open positions are captured here, before Start moves the buttons to the collapsed
		// spot. Update eases back to them when a group is toggled open.
		LangStartPos = Opt_Lang.transform.localPosition;
		SoundStartPos = Opt_Sound.transform.localPosition;
		FBStartPos = FB_Link.transform.localPosition;
		VKStartPos = VK_Link.transform.localPosition;
		QUAROLIXStartPos = QUAROLIX_Link.transform.localPosition;
		
		// Runs in Awake so the keys Start reads already exist on a first launch.
		SetDefaultSystemChanges ();

	}
	void Start () 
	{
		Loading.text = "0%";
		
		
		// If a key is absent, lang and sound stay 0, which selects the English icon and the
		// sound-off icon.
		if(PlayerPrefs.HasKey("lang"))
		{
			lang = PlayerPrefs.GetInt("lang");
		}
		
		if(PlayerPrefs.HasKey("Sound"))
		{
			sound = PlayerPrefs.GetInt("Sound");
		}
		
		switchSoundIcon (sound);
		switchLangIcon (lang);
		
		// Time.timeScale persists across scene loads; the menu uses the same doubled speed as
		// LevelMenu.
		Time.timeScale = 2f;
		
		Opt_Lang.transform.localPosition = new Vector3(0,-0.1f,0);
		Opt_Sound.transform.localPosition = new Vector3(0,-0.1f,0);
		
		// Link buttons collapse to the same x and y but keep their own z.
		FB_Link.transform.localPosition = new Vector3(0,-0.1f,FBStartPos.z);
		VK_Link.transform.localPosition = new Vector3(0,-0.1f,VKStartPos.z);
		QUAROLIX_Link.transform.localPosition = new Vector3(0,-0.1f,QUAROLIXStartPos.z);
		
	}

	void Update()
	{
		// Lerp with t = deltaTime*2 covers a fixed fraction of the remaining gap each frame, so
		// motion eases out and never quite ends. At 60 fps, each frame covers about 3% of the gap.
		if (optionmenu) {
			Opt_Lang.transform.localPosition = Vector3.Lerp (Opt_Lang.transform.localPosition, LangStartPos, Time.deltaTime
			                                                      * 2f);
			Opt_Sound.transform.localPosition = Vector3.Lerp (Opt_Sound.transform.localPosition, SoundStartPos, Time.deltaTime
			                                                      * 2f);
		} else {
			
			Opt_Lang.transform.localPosition = Vector3.Lerp (Opt_Lang.transform.localPosition, new Vector3(0,-0.1f,0), Time.deltaTime
			                                                      * 2f);
			Opt_Sound.transform.localPosition = Vector3.Lerp (Opt_Sound.transform.localPosition, new Vector3(0,-0.1f,0), Time.deltaTime
			                                                      * 2f);
		}

		// The options buttons are hidden while Opt_Lang is within 0.4 of x = 0, so they vanish
		// shortly before fully collapsing and reappear once opened past that point.
		if(Mathf.Abs(Opt_Lang.transform.localPosition.x) < 0.4f){
			Opt_Lang.SetActive(false);
			Opt_Sound.SetActive(false);
		}else{
			Opt_Lang.SetActive(true);
			Opt_Sound.SetActive(true);
		}
		
		if (linkmenu) {
			QUAROLIX_Link.transform.localPosition = Vector3.Lerp (QUAROLIX_Link.transform.localPosition, QUAROLIXStartPos, Time.deltaTime
			                                                      * 2f);
			VK_Link.transform.localPosition = Vector3.Lerp (VK_Link.transform.localPosition, VKStartPos, Time.deltaTime
			                                                      * 2f);
			FB_Link.transform.localPosition = Vector3.Lerp (FB_Link.transform.localPosition, FBStartPos, Time.deltaTime
			                                                      * 2f);
		} else {
			QUAROLIX_Link.transform.localPosition = Vector3.Lerp (QUAROLIX_Link.transform.localPosition, new Vector3(0,-0.1f,QUAROLIXStartPos.z), Time.deltaTime
			                                                      * 2f);
			VK_Link.transform.localPosition = Vector3.Lerp (VK_Link.transform.localPosition, new Vector3(0,-0.1f,VKStartPos.z), Time.deltaTime
			                                                      * 2f);
			FB_Link.transform.localPosition = Vector3.Lerp (FB_Link.transform.localPosition, new Vector3(0,-0.1f,FBStartPos.z), Time.deltaTime
			                                                      * 2f);
		}

		// The link group uses a 0.2 threshold, measured on FB_Link alone for all three buttons.
		if(Mathf.Abs(FB_Link.transform.localPosition.x) < 0.2f){
			QUAROLIX_Link.SetActive(false);
			VK_Link.SetActive(false);
			FB_Link.SetActive(false);
		}else{
			QUAROLIX_Link.SetActive(true);
			VK_Link.SetActive(true);
			FB_Link.SetActive(true);
		}


		
		// Current is static, so it survives scene loads. Unknown or null values fall back to the
		// main panel.
		switch (MenuItemController.Current) 
		{	
		case "level":
			transform.position = LevelChange.position;
			break;
		case "main":
			transform.position = mainmenu.position;
			break;
		case "shop":
			transform.position = Shop.position;
			break;
		case "quarolix":
			transform.position = QUAROLIX.position;
			break;
		case "preloader":
			transform.position = Preloader.position;
			break;
		default:
			transform.position = mainmenu.position;
			break;
		}
		
		if(Input.touchCount == 1)
		{
			// Only touches that end count, and none while LoadLevel has set
			// MenuItemController.Loading. GetName aims from the mouse position, which Unity also
			// drives from a single touch by default.
			if(Input.GetTouch(0).phase == TouchPhase.Ended &&
			   !MenuItemController.Loading)
			{
				
				switch (GetName()) 
				{	
				// Switching to another panel closes both slide-out groups.
				case "Play":
					optionmenu = false;
					linkmenu = false;
					MenuItemController.Current = "level";
					FlurryAnalytics.Instance().LogEvent("PlayButton");
					break;
				case "Shop":
					optionmenu = false;
					linkmenu = false;
					MenuItemController.Current = "shop";
					FlurryAnalytics.Instance().LogEvent("ShopButton");
					
					
					break;
				case "QUAROLIX":
					optionmenu = false;
					linkmenu = false;
					MenuItemController.Current = "quarolix";
					FlurryAnalytics.Instance().LogEvent("MoreAppsButton");
					
					break;

				case "buy_button":
					// Purchases and restores are handed to ShopManager.
					ShopManager.Buy();
					break;

				case "restore_button":
					ShopManager.Restore();
					break;
				case "Options":
					// Options and Info each toggle their own group and close the other, so at most
					// one group is open.
					optionmenu =  !optionmenu;
					linkmenu = false;

					break;

				case "Info":
					// Opened link menu
					linkmenu =  !linkmenu;
					optionmenu = false;
					break;

				case "rateUs":
					FlurryAnalytics.Instance().LogEvent("RateButton");			
					// Logs an analytics event and opens the app's store page.
					Application.OpenURL(
						"market://details?id=com.example.geogame" 
						);
					break;

				case "PurchaseEvent":
					// Removes the scene object named PurchaseEvent; Back does the same.
					Destroy(GameObject.Find("PurchaseEvent"));
					break;
					
				case "FB_link":
					FlurryAnalytics.Instance().LogEvent("FollowFacebook");
					Application.OpenURL("https://m.facebook.com/example.team");
					break;
				case "QUAROLIX_link":
					FlurryAnalytics.Instance().LogEvent("CubeButton");
					Application.OpenURL("http://apps.example/");
					break;
				case "VK_link":
					FlurryAnalytics.Instance().LogEvent("FollowVkontakte");
					Application.OpenURL("http://m.vk.com/example_team");
				
					break;
					
				case"Rus":
				case"Eng":
					lang++;
					if(lang > 1) 
					{
						lang = 0;
					}
					PlayerPrefs.SetInt("lang",lang);
					
					if(PlayerPrefs.HasKey("lang"))
					{
						lang = PlayerPrefs.GetInt("lang");
					}
					
					switchLangIcon(lang);
					
					break;
					
				case"SoundOn":
				case"SoundOff":
					sound++;
					if(sound > 1) 
					{
						sound = 0;
					}
					PlayerPrefs.SetInt("Sound",sound);
					
					if(PlayerPrefs.HasKey("Sound"))
					{
						sound = PlayerPrefs.GetInt("Sound");
					}
					switchSoundIcon(sound);
					break;
				// This case and the ones after it each log an analytics event and open a store
				// page.
				case"QUAROLIX_benny":
					FlurryAnalytics.Instance().LogEvent("gotoEnglishWithBenny");
					Application.OpenURL("market://details?id=air.com.example.kidsEnglishFree");
					break;
				case"QUAROLIX_memory":
					FlurryAnalytics.Instance().LogEvent("gotoMemory");
					Application.OpenURL("market://details?id=air.matchup");
					break;
				case"QUAROLIX_slogenie":
					FlurryAnalytics.Instance().LogEvent("gotoMentalMathAdd");
					Application.OpenURL("market://details?id=air.example.mentalMath.Addition.demo");
					break;
				case"QUAROLIX_ymnogenie":
					FlurryAnalytics.Instance().LogEvent("gotoMentalMathMult");
					Application.OpenURL("market://details?id=air.example.mentalMath.Multiplication.Demo");
					break;
				case"QUAROLIX_kyza":
					FlurryAnalytics.Instance().LogEvent("gotoKuzyaRus");
					Application.OpenURL("market://details?id=air.com.example.kuzya.russian");
					break;
				case"QUAROLIX_skorogovRUS":
					FlurryAnalytics.Instance().LogEvent("gotoTTwistersRus");
					Application.OpenURL("market://details?id=air.example.patters");
					break;
				case"QUAROLIX_skorogovENG":
					FlurryAnalytics.Instance().LogEvent("gotoTTwistersEng");
					Application.OpenURL("market://details?id=air.com.example.pattersEng");
					
					break;
				case"QUAROLIX_sagan":
					FlurryAnalytics.Instance().LogEvent("gotoSagan");
					Application.OpenURL("market://details?id=air.com.example.sagan");
					break;
				case"QUAROLIX_raskras":
					FlurryAnalytics.Instance().LogEvent("gotoMathPainting");
					Application.OpenURL("market://details?id=air.example.mathPainting.demo");
					break;
					
					
				// Each numbered button loads the scene with that build index through LoadLevel.
				case"1":
					StartCoroutine(LoadLevel(1));
					break;
				case"2":
					StartCoroutine(LoadLevel(2));
					break;
				case"3":
					StartCoroutine(LoadLevel(3));
					break;
				case"4":
					StartCoroutine(LoadLevel(4));
					break;
				case"5":
					StartCoroutine(LoadLevel(5));
					break;
				case"6":
					StartCoroutine(LoadLevel(6));
					break;
				case"7":
					StartCoroutine(LoadLevel(7));
					break;
				case"8":
					StartCoroutine(LoadLevel(8));
					break;
				case"9":
					StartCoroutine(LoadLevel(9));
					break;
				case"10":
					StartCoroutine(LoadLevel(10));
					break;
				case"11":
					StartCoroutine(LoadLevel(11));
					break;
				case"12":
					
					StartCoroutine(LoadLevel(12));
					break;
					
					
					
					
					
				// Returns to the main panel and removes any PurchaseEvent object.
				case"Back":
					MenuItemController.Current = "main";
					Destroy(GameObject.Find("PurchaseEvent"));
					break;
					

				}
				}
		}

	}
	
	void LateUpdate()
	{
		// Runs only while the preloader panel is shown and a load has started. Running in
		// LateUpdate means the label reflects this frame's panel change.
		if(MenuItemController.Current == "preloader" && async != null)
		{
			// async.progress runs from 0 to 1; the label shows it as a whole percentage.
			float progressValue = Mathf.Round(async.progress*100);
			Loading.text = progressValue.ToString()+" %";
		}
	}
	
	
	/// <summary>
	/// Shows the preloader panel and sets Loading so Update ignores taps. It then yields every
	/// frame until the async load reports done and the new scene takes over.
	/// </summary>
	IEnumerator LoadLevel (int lev)
	{
		MenuItemController.Current = "preloader";
		MenuItemController.Loading = true;
		
		async = Application.LoadLevelAsync (lev);
		
		while (!async.isDone)
		{
			yield return null;
		}
		
	}
	
	/// <summary>
	/// The chosen language icon is drawn larger (0.08) at the centre, and the other smaller (0.05)
	/// at Opt_Lang_off_pos. Values other than 0 or 1 leave both unchanged.
	/// </summary>
	void switchLangIcon(int langint)
	{
		switch(langint)
		{
			//eng
		case 0:
			eng.localScale = new Vector3(0.08f,0.08f,0.08f);
			eng.localPosition = Vector3.zero;		
			rus.localScale = new Vector3(0.05f,0.05f,0.05f);
			rus.localPosition = Opt_Lang_off_pos.localPosition;
			break;
			
		case 1:
			rus.localScale = new Vector3(0.08f,0.08f,0.08f);
			rus.localPosition = Vector3.zero;						
			eng.localScale = new Vector3(0.05f,0.05f,0.05f);
			eng.localPosition = Opt_Lang_off_pos.localPosition;

			break;

		}
	}

	/// <summary>
	/// Same layout for sound: 1 enlarges Son, 0 enlarges Soff.
	/// </summary>
	void switchSoundIcon(int soundint)
	{
		switch(soundint)
		{
		case 1:
			Son.localScale = new Vector3(0.08f,0.08f,0.08f);
			Son.localPosition = Vector3.zero;
			
			Soff.localScale = new Vector3(0.05f,0.05f,0.05f);
			Soff.localPosition = Opt_Sound_off_pos.localPosition;
			break;
		case 0:
			Soff.localScale = new Vector3(0.08f,0.08f,0.08f);
			Soff.localPosition = Vector3.zero;
			
			Son.localScale = new Vector3(0.05f,0.05f,0.05f);
			Son.localPosition = Opt_Sound_off_pos.localPosition;
			break;
		}
	}
	
	/// <summary>
	/// Unlike LevelMenu's version, this casts from Camera.main at the mouse position and only up to
	/// 100 units. It returns null when nothing is hit.
	/// </summary>
	string GetName()
	{
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(r, out hit, 100.0f))
			return hit.transform.name;
		return null;
	}

	void SetDefaultSystemChanges(){
		// Runs on a first launch or when GameAlreadySetup is 0. It unlocks only Lev1, marks help
		// to be shown on every level, and stores -1 as each best score, which LevelMenu treats as
		// not yet completed. Language defaults to 1 for a Russian system language and 0 otherwise,
		// and sound starts on.
		if (!PlayerPrefs.HasKey("GameAlreadySetup") || PlayerPrefs.GetInt ("GameAlreadySetup") == 0) {
			PlayerPrefs.SetInt ("Lev1_unlock", 1);
			PlayerPrefs.SetInt ("Lev1_showhelp", 1);
			PlayerPrefs.SetInt ("Lev1_bestscore", -1);
			
			PlayerPrefs.SetInt ("Lev2_unlock", 0);
			PlayerPrefs.SetInt ("Lev2_showhelp", 1);
			PlayerPrefs.SetInt ("Lev2_bestscore", -1);
			

			PlayerPrefs.SetInt ("Lev3_unlock", 0);
			PlayerPrefs.SetInt ("Lev3_showhelp", 1);
			PlayerPrefs.SetInt ("Lev3_bestscore", -1);
			

			PlayerPrefs.SetInt ("Lev4_unlock", 0);
			PlayerPrefs.SetInt ("Lev4_showhelp", 1);
			PlayerPrefs.SetInt ("Lev4_bestscore", -1);

			PlayerPrefs.SetInt ("Lev5_unlock", 0);
			PlayerPrefs.SetInt ("Lev5_showhelp", 1);
			PlayerPrefs.SetInt ("Lev5_bestscore", -1);
			
			PlayerPrefs.SetInt ("Lev6_unlock", 0);
			PlayerPrefs.SetInt ("Lev6_showhelp", 1);
			PlayerPrefs.SetInt ("Lev6_bestscore", -1);
			
			PlayerPrefs.SetInt ("Lev7_unlock", 0);
			PlayerPrefs.SetInt ("Lev7_showhelp", 1);
			PlayerPrefs.SetInt ("Lev7_bestscore", -1);
			
			PlayerPrefs.SetInt ("Lev8_unlock", 0);
			PlayerPrefs.SetInt ("Lev8_showhelp", 1);
			PlayerPrefs.SetInt ("Lev8_bestscore", -1);
			
			
			PlayerPrefs.SetInt ("Lev9_unlock", 0);
			PlayerPrefs.SetInt ("Lev9_showhelp", 1);
			PlayerPrefs.SetInt ("Lev9_bestscore", -1);
			
			PlayerPrefs.SetInt ("Lev10_unlock", 0);
			PlayerPrefs.SetInt ("Lev10_showhelp", 1);
			PlayerPrefs.SetInt ("Lev10_bestscore", -1);

			PlayerPrefs.SetInt ("Lev11_unlock", 0);
			PlayerPrefs.SetInt ("Lev11_showhelp", 1);
			PlayerPrefs.SetInt ("Lev11_bestscore", -1);
			PlayerPrefs.SetInt ("Lev12_unlock", 0);
			PlayerPrefs.SetInt ("Lev12_showhelp", 1);
			PlayerPrefs.SetInt ("Lev12_bestscore", -1);

			if(Application.systemLanguage == SystemLanguage.Russian){
				PlayerPrefs.SetInt("lang",1);
			}else{
				PlayerPrefs.SetInt("lang",0);
			}



			
			PlayerPrefs.SetInt ("Sound", 1);
			PlayerPrefs.SetInt ("GameAlreadySetup", 1);
			PlayerPrefs.SetInt ("CanMakePayments", 0);
			// chapter23 starts at 0; LevelMenu needs it at 1 before it offers the next button on
			// scene 4.
			PlayerPrefs.SetInt ("chapter23", 0);

	
	}


}

}
