using UnityEngine;

/// <summary>
/// Only exposes the Splash reference in the inspector. Start and Update are empty.
/// </summary>
public class SoundController : MonoBehaviour {
	public AudioSource Splash;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
