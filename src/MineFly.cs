/*
 * Controls a thrown mine. On creation it spawns onStart above itself, it can be pulled toward
 * Globals.Planet by inverse-square gravity, and it scores its collisions. Hitting a "bads" object
 * removes that object (or its parent) together with the mine for +10 points. Outside Final mode,
 * untagged hits are ignored, Ocean hits splash for -5, and any other tag counts a bad shot for -5.
 * Falling below the planet's Y also costs 5 and plays OutAudio.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class MineFly : MonoBehaviour {
		public GameObject WaterFont;
		public bool isJumped = false;
		public GameObject SplashAudio;
		public GameObject OutAudio;
		public GameObject onStart;
		public bool isFinal = false;
		public bool UseGrav = false;
		
void Awake(){
		Instantiate(onStart,transform.position+new Vector3(0,3,0),Quaternion.identity);
}
		
		void FixedUpdate () {
			// Apply gravity.
		if(UseGrav){
			// The force magnitude is PlanetGfactor*mass/d²; with a factor of 100, mass 1 and
			// distance 10, it is 1.
			rigidbody.AddForce( (Globals.Planet.position-transform.position).normalized * Globals.PlanetGfactor * rigidbody.mass/ (Globals.Planet.position-transform.position).sqrMagnitude);
		}
}
		
		void LateUpdate() {
			if(!isFinal){
				if(transform.position.y < Globals.Planet.position.y){
					Globals.LevelPoints-= 5;
					Instantiate(OutAudio,Camera.main.transform.position,Quaternion.identity);
					Destroy(gameObject);
				}
			}
		}
		
		void ParticleSpawn(GameObject prefab, Vector3 normal){
			GameObject go = Instantiate(prefab, transform.position, Quaternion.FromToRotation(Vector3.up, normal)) as GameObject; 
			// The effect is parented to the planet so it follows any movement of the planet.
			go.transform.parent = Globals.Planet;
		}
		
		void OnCollisionEnter(Collision collision) {
			if(isFinal){
				if(collision.transform.tag == "bads"){
					ParticleSpawn(WaterFont, Vector3.zero);
					if(collision.transform.parent){
						Destroy(collision.transform.parent.gameObject);
					} else {
						Destroy(collision.transform.gameObject);
					}
					Destroy(gameObject);
					Globals.LevelPoints+= 10;
				} else return;
			} else {
			if(collision.transform.tag == "bads"){
					Globals.LevelPoints+= 10;
					if(collision.transform.parent){
						Destroy(collision.transform.parent.gameObject);
					} else {
						Destroy(collision.transform.gameObject);
					}
					Destroy(gameObject);
			} else {
			if(collision.transform.tag == "Untagged") return;
			if(collision.transform.tag == "Ocean"){
				ParticleSpawn(WaterFont, (transform.position-Globals.Planet.position).normalized);
				Globals.LevelPoints-= 5;
				
				Destroy(gameObject);
			} else {
			
				Globals.badshotcount++;
				Globals.LevelPoints-= 5;
				
				Destroy(gameObject);
		}
			}
		}	
}
}
