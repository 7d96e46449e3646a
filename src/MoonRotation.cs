/*
 * Spins the object steadily about its local Z axis.
 */
using UnityEngine;

public class MoonRotation : MonoBehaviour {
	public float speed = 1f;	
	
	void Update () {		
		// Scaling by deltaTime makes speed degrees per second, independent of frame rate.
		transform.localRotation *= Quaternion.Euler(0,0,Time.deltaTime * speed);
	}
}
