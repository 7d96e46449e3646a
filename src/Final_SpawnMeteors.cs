/*
 * While podsk is inactive, spawns a meteor every Delta seconds at a random X offset from Start1
 * and gives it End's position as its removal threshold.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class Final_SpawnMeteors : MonoBehaviour {
	public bool isEnabled = true;
	public Transform Start1;
	public Transform End;
	public GameObject MeteoPrefab;
	private float t = 0;
	public GameObject podsk;
	public float Delta = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This is recomputed every frame, so any value set on isEnabled elsewhere is overwritten.
		isEnabled = !podsk.activeSelf;
		if(isEnabled){
		t+=Time.deltaTime;
			
		if(t>=Delta){
			t = 0;
			GameObject go = Instantiate(MeteoPrefab,Start1.position + new Vector3(Random.Range(-8.0f,18.0f),0,0),Quaternion.identity) as GameObject;
				go.GetComponent<Final_meteoFly>().end = End.position;
			}
		}
	}
}
