/*
 * While enabled and not paused, counts t down from 60 at half real speed, so it lasts 120 seconds.
 * At zero it marks the level complete, and it shows the rounded value.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class Timer : MonoBehaviour {
	float t = 60;
	public bool isEnabled = false;
	public TextMesh Output;
	
	// Update is called once per frame
	void Update () {
		if(!Globals.isPause&&isEnabled){
			t-=Time.deltaTime/2;
		}
		if(t <= 0){
			Globals.isLeverComplete = true;
			t = 0;
		}
		if(Output != null){
			Output.text = Mathf.Round(t).ToString();
		}
	}
}
