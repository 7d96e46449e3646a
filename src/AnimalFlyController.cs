/*
 * Flies a launched animal toward the planet and resolves where it lands. Each physics step applies
 * a pull toward the planet centre and casts a 5-unit ray along it, and the tag of the surface hit
 * decides the outcome. Water costs five points and a bad shot, a continent spawns a ground effect
 * plus a grounded animal told its continent, and the moon only plays a sound.
 */
using UnityEngine;

public class AnimalFlyController : MonoBehaviour {
	public GameObject OnGroundAnimal;
	public GameObject WaterFont;
	public GameObject GroundFont;
	public bool isJumped;	
	public GameObject SplashAudio;
	public GameObject HitAudio;
	public GameObject OtherHitAudio;
	public GameObject OutAudio;
	public GameObject onStart;
	public bool isFinal;
	public GameObject flashGUI;	
	public GameObject IconPrefab;
	public Transform IconPivot;


	void Start () {								
		if (IconPrefab != null) {      
			IconPivot = Globals.IP;
			GameObject tg = Instantiate (IconPrefab, IconPivot.position , Quaternion.identity) as GameObject;
			tg.transform.parent = IconPivot;					
		}
	}
	
	
	void FixedUpdate () {			
		// Inverse-square pull scaled by mass, so acceleration is PlanetGfactor divided by squared
		// distance; at distance 10 it is PlanetGfactor/100.
		rigidbody.AddForce((Globals.Planet.position-transform.position).normalized*Globals.PlanetGfactor*rigidbody.mass/(Globals.Planet.position-transform.position).sqrMagnitude);
		
		// Dropping below the height of the planet centre counts as a miss off the planet.
		if (transform.position.y<Globals.Planet.position.y) {						
			Instantiate (OutAudio, Camera.main.transform.position, Quaternion.identity);
			Destroy(gameObject);
			return;
		}
		
		RaycastHit hit;
		if (Physics.Raycast (transform.position,(Globals.Planet.position-transform.position).normalized,out hit,5f)) {
			switch (hit.transform.tag) 			
            {
			case "Ocean":
				ParticleSpawn (WaterFont, hit.normal, "");
				Instantiate (SplashAudio, Camera.main.transform.position, Quaternion.identity);				
				Globals.LevelPoints -=5;
				Globals.badshotcount++;								
				Destroy(gameObject);
				break;			
				
			case "Africa":
			case "Eurasia":
			case "Australia":
			case "SAmerica":
			case "UAmerica":
			case "Antarctida":
				Instantiate (HitAudio, Camera.main.transform.position, Quaternion.identity);
				ParticleSpawn (GroundFont, hit.normal, "");
				ParticleSpawn (OnGroundAnimal, hit.normal, hit.transform.tag);
				Destroy(gameObject);
				break;
				
			case "Moon":				
				Instantiate (OtherHitAudio, Camera.main.transform.position, Quaternion.identity);
				break;
			}						
		}		
	}
	
	void ParticleSpawn (GameObject prefab, Vector3 normal,string Cont) {
		GameObject tg = Instantiate (prefab, transform.position , Quaternion.FromToRotation(Vector3.up, normal)) as GameObject;
		tg.transform.parent = Globals.Planet;
		
		// An empty name means no continent; otherwise the prefab must carry AnimalCondition.
		if (Cont != "") {
			tg.GetComponent<AnimalCondition> ().Continent = Cont;//присваиваем континент
		}
	}
	

}
