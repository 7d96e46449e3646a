/*
 * Gives a landed animal its fate on the continent it reached. Once Continent is set, the matching
 * per-continent value becomes ConditionType, which shows a good, neutral or bad marker and adjusts
 * the level score. One-shot flags keep the marker and the score change from repeating on later
 * frames. A bad result also starts a six-second countdown, after which the animal is removed.
 */
using UnityEngine;

public class AnimalCondition : MonoBehaviour {
	
	public int Africa; 
	public int Eurasia; 
	public int SAmerica; 
	public int UAmerica; 
	public int Australia; 
	public int Antarctida; 
	
	public int ConditionType;		
	public GameObject flash;//взрыв при смерти	
	public GameObject flashGUI;
	public GameObject DeadAudio;
	
	public GameObject con_good;
	public GameObject con_net;
	public GameObject con_bad;

	private float t; 
	private bool deadoff; 
	private bool condAdd;
	private bool checkComplete;
	private bool PointsUpdated;
	public string Continent = string.Empty; 
	private bool dead;

	void Start () {					
	}
	
	void Update () {
		
		// Continent is filled in by AnimalFlyController right after spawning, and the lookup runs
		// only once.
		if ((Continent != string.Empty) && (!checkComplete)) {
			ConditionType = CheckCont (Continent);
		}
		
		switch(ConditionType)
        {	
				case 0:
					if (!condAdd)
						AddCond (con_net);
					break;
				case 1:
					if (!condAdd)
						AddCond (con_good);
					if (!PointsUpdated)
						UpdatePoints (5);
					
					break;
					
				// Both 2 and 3 cost a point, count a bad shot and doom the animal.
				case 2:
				case 3:
					if (!PointsUpdated)
						UpdatePoints (-1);
					
					if (!condAdd)
						AddCond (con_bad);
					dead = true;
					break;			
		}
		
		if (dead && (!deadoff)) {
			t += Time.deltaTime;
			
			
			if (t >= 6)
				deading ();
			
			
		}
		
		
		
	}
	
	void deading () {
		deadoff = true;
		Destroy (gameObject);
		// Destroy takes effect at the end of the frame, so transform is still valid here.
		Instantiate (flash, transform.position, Quaternion.identity);
		Instantiate (DeadAudio, Camera.main.transform.position, Quaternion.identity);
	}
	
	private void UpdatePoints(int p) {		
		Globals.LevelPoints+=p;
		if (p<0) Globals.badshotcount++;
		PointsUpdated = true;
	}
	
	private void AddCond (GameObject go) {
		GameObject tg = Instantiate (go, transform.position, Quaternion.identity) as GameObject;
		tg.GetComponent<ConditionPlane> ().Target = transform;
		condAdd = true;
	}
	
	private int CheckCont (string InContinent) {
		if (InContinent == "Africa")
        {			
            checkComplete = true;
            return Africa;
		}	else if (InContinent == "Eurasia")
        {
			checkComplete = true;
			return Eurasia;
		}	else if (InContinent == "SAmerica")
        {
			checkComplete = true;
			return SAmerica;
		}	else if (InContinent == "UAmerica")
        {
			checkComplete = true;
			return UAmerica;
		}	else if (InContinent == "Australia")
        {
			checkComplete = true;
			return Australia;
		}	else {
			checkComplete = true;
			return Antarctida;
		}
	}
}
