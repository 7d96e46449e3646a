/*
 * Hides this object when the "chapter23" preference equals 1, and shows it when the key is missing
 * or holds any other value.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class NextButtonAval : MonoBehaviour {

	void Start () {
		if(PlayerPrefs.HasKey("chapter23")){
			if(PlayerPrefs.GetInt("chapter23") == 1){
				gameObject.SetActive(false);
			} else {
				gameObject.SetActive(true);
			}
		} else {
			gameObject.SetActive(true);
		}
	}
}
