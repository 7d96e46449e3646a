/*
 * Applies the saved "Sound" preference as the global listener volume, either once in Awake or
 * every frame when update is set.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class AudioListenerController : MonoBehaviour {

	int sound;
	public TextMesh TM;
	public bool update = false;

	void Awake(){
	AudioListener.volume = 0;
		if(!update){
			if(PlayerPrefs.HasKey("Sound")){
				sound = PlayerPrefs.GetInt("Sound");
			}
			// Without a saved key, sound stays 0, so audio remains muted.
			AudioListener.volume = sound;
		}
	}
	void Update () {
		if(update){
			if(PlayerPrefs.HasKey("Sound")){
			sound = PlayerPrefs.GetInt("Sound");
			if(TM){
				TM.text = sound.ToString();
				}
			}
			AudioListener.volume = sound;
		}
	}
}
