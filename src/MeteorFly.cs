/*
 * Drives a meteor forward with a velocity-change push every physics step and removes it after 30
 * seconds or beyond 200 units from the planet. Hitting a Moon-tagged collider spawns an explosion
 * there and a sound at the camera.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class MeteorFly : MonoBehaviour {
	public GameObject boom;
	public GameObject boomsound;
	public float speed = 1;
	private float t,MaxDist = 200;
	void Awake(){
		// MeteorsSpawner assigns speed after Instantiate, when Awake has already run, so this
		// random fallback applies only to a prefab saved with speed 0.
		if(speed == 0){
			speed = Random.Range(0.5f, 1.5f);
		}
	}
	
	void Update(){
		t+=Time.deltaTime;
		
		if(t > 30)
			Destroy(gameObject);	
		if(Vector3.Distance(Globals.Planet.position, transform.position) > MaxDist){
			Destroy(gameObject);
		}
	}
	
	void FixedUpdate(){
	rigidbody.AddForce(transform.forward*speed,ForceMode.VelocityChange);
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.transform.tag == "Moon"){
			Destroy(gameObject);
			Instantiate(boom, transform.position, Quaternion.identity);
			Instantiate(boomsound, Camera.main.transform.position, Quaternion.identity);
		}
	}
}
