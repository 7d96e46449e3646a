/*
 * Sets the renderer's main texture from the saved "lang" preference: 0 uses Default, 1 uses RUS,
 * and other values leave it unchanged. This happens once in Start, or every LateUpdate when
 * Updated is set.
 */
using UnityEngine;

public class UpdateItemLanguage : MonoBehaviour {
	public bool Updated = false;
	public Texture2D Default;
	public Texture2D RUS;
	int curLang = 0;
	
	void Start () {
		if(!Updated){
			UpdateLang();
		} else {
			return;
		}
	}
	
	void LateUpdate () {
		if(Updated){
			UpdateLang();	
		} else {
			return;
		}
	}
	
	void UpdateLang(){
		
		if(PlayerPrefs.HasKey("lang")){
			curLang = PlayerPrefs.GetInt("lang");
		}
				
		switch(curLang){
		case 0:
			renderer.material.SetTexture("_MainTex", Default);
			break;
		case 1:
			renderer.material.SetTexture("_MainTex", RUS);
			break;
		}
	}
}
