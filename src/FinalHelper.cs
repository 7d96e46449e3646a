/*
 * Every deltaT seconds, spawns a copy of helper at this position and parents it here, so it moves
 * in this object's local space.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class FinalHelper : MonoBehaviour {
	public GameObject helper;
	private float t = 0f;
	public float deltaT = 1.0f;
	
	void Update () {
		t += Time.deltaTime;
		if(t >= deltaT){
		GameObject go = Instantiate(helper, transform.position, Quaternion.identity) as GameObject;
			go.transform.parent = transform;
			t = 0;
		}
	}
}
