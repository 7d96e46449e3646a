/*
 * Makes an animal turn idly in place: a timer picks a fresh random heading every few seconds, and
 * each frame the local yaw eases toward it.
 */
using UnityEngine;

public class AnimalAI : MonoBehaviour {
	
	public Transform planet;	
	public float time;
	public float sTime;
	public int Curevent;
	public float speed;	
	public GameObject root;
	public GameObject tGO;	
	public float AddAngle;

	public Animation AnimalAnim; 

	void Start () {
		planet = Globals.Planet;
		sTime = Random.Range(1f, 4f);
		Curevent = 0;
		
		transform.parent.rigidbody.isKinematic = true;
	}
	
	void Update () {				
		time += Time.deltaTime;
		switch (Curevent) {
		case 0:
			if (time > sTime) {
			// Integer Range excludes 360, so headings are whole degrees from 0 to 359.
			time = 0;	sTime = Random.Range(1f, 10f); AddAngle = Random.Range(0, 360);
			}
			break;
		case 1:
			if (time > sTime) {
				time = 0;	sTime = Random.Range(1f, 10f);
				Curevent = 0;
			}			
			break;
		}
		transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0f, AddAngle, 0f), 0.1f);	
	}
}
