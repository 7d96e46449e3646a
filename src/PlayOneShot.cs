using UnityEngine;

public class PlayOneShot : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// Removes the object once its AudioSource stops. If it is not playing at the first Update,
		// the object goes at once.
		if(!audio.isPlaying){
			Destroy(gameObject);
		}
	}
}
