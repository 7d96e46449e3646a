/*
 * Slides the object along local X with the score: 50 points gives 0, 100 gives -ratio, and 0 gives
 * +ratio.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class Shaka_update : MonoBehaviour {

	// Update is called once per frame
	public float ratio = 3.6f;
	void Update () {
		transform.localPosition = new Vector3(-ratio*(Globals.LevelPoints-50)/50.0f,transform.localPosition.y,transform.localPosition.z);
	}
}
