using UnityEngine;

public class Icecube : MonoBehaviour {
	/// <summary>
	/// Seconds left before the animal is removed and a point is taken.
	/// </summary>
	private float t = 60;
public GameObject animal;
	// Update is called once per frame
	void Update () {
t-=Time.deltaTime;
	if(t<=0){
Destroy(animal);
			Globals.LevelPoints--;
			enabled = false;
	}
	}
}
