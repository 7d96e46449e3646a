/*
 * Starts at zero scale and waits until Planet is assigned, which SpawnBads does right after
 * Instantiate. It then raycasts toward the planet, sits on the hit surface with up along its
 * normal, and grows.
 */
using UnityEngine;
using System.Collections;

public class ItemAllign : MonoBehaviour {
public Transform Planet;
	bool end;
	public float speed = 1;
	bool Ready = false;
	public LayerMask mask = -1;
	float s = 0;
public float r = 1;
IEnumerator Start () {
		transform.localScale = Vector3.zero;
	while (Planet == null) {
		yield return null;
	}
			RaycastHit hit;
			// If the ray misses within 20 units on the masked layers, Ready stays false and the
			// item stays invisible.
			if(Physics.Raycast(transform.position, Planet.position-transform.position, out hit, 20, mask.value)){
				transform.position = hit.point;
				transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				Ready = true;
			} 
}
	
	// Update is called once per frame
	void Update () {
		if(!end && Ready){
			// Grows uniformly at speed per second up to r.
			s+=Time.deltaTime*speed;
			if(s > r){
			s = r;
			end = true;
			}
			transform.localScale = new Vector3(s,s,s);
		}
	}
}
