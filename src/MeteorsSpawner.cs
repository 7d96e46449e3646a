/*
 * Spawns a meteor every 1/MetFrec seconds (1.25 s at 0.8) at a point derived from a random x/y
 * pair in the negative quadrant, with a random speed below speed.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class MeteorsSpawner : MonoBehaviour {
	public GameObject meteor;

	private float t;
	public float speed = 30;
		public float x = 30;
		public float y = 30;
		public float z = 30;
	private float frec = 0.8f;
	
	void Update () {
		frec = Globals.MetFrec;
		
		t += Time.deltaTime;
		// If MetFrec is 0, the interval is infinite and nothing spawns.
		if(t>=(1f/frec)){
			t = 0;
			Vector3 pos = new Vector3(Random.Range(-x,0), Random.Range(-y,0), 0);
			GameObject go = Instantiate(meteor, -transform.InverseTransformPoint(pos),transform.rotation) as GameObject;
			go.GetComponent<MeteorFly>().speed = Random.Range(0, speed);
		}
	}
}
