/*
 * Counts t down from count while isOn is set and GameOver is false, and otherwise resets it to
 * count; reaching zero latches GameOver. timer holds the truncated value from before this frame's
 * decrement.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class ReverseTimer : MonoBehaviour {
	public bool isOn = false;
	public int count = 60;
	public bool GameOver = false;
	float t;
	public int timer;
	
void Start () {
	t = count;
	GameOver = false;
	isOn = false;	
}
	
	// Update is called once per frame
	void Update () {
		timer = (int)t;
		if(isOn&!GameOver){
			t-=Time.deltaTime;
		} else {
			t = count;
		}
		if(t <= 0){
		GameOver = true;
		}
		
	}
}
