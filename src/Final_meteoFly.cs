/*
 * Turns the meteor 180 degrees, then pushes it forward each physics step. Reaching end's Z costs 5
 * points and counts a bad shot, while hitting an Animal-tagged collider awards 5.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class Final_meteoFly : MonoBehaviour {
	public float speed = 1;
	public Vector3 end = Vector3.zero;
	
	void Awake(){
		transform.Rotate(0,180,0);
	}
	
	void FixedUpdate(){
	rigidbody.AddForce(transform.forward*speed,ForceMode.VelocityChange);
	}
	
	void Update(){
		if(transform.position.z <= end.z){
			Destroy(gameObject);
			Globals.LevelPoints-=5;
			Globals.badshotcount++;
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.transform.tag == "Animal"){
			Globals.LevelPoints+=5;
			Destroy(gameObject);
		}
	}
}
