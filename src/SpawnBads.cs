/*
 * Keeps one child item present. Whenever this spawner has no children, it spawns prefab at a
 * random offset within an x-by-y rectangle in its own plane and parents it here. It also gives the
 * item the planet and the target scale used by ItemAllign.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class SpawnBads : MonoBehaviour {
	
public GameObject prefab;
public Transform Planet;
public int co;
public float x = 10.0f;
public float y = 10.0f;
public float MaxScale = 1;
	// Update is called once per frame
	void Update () {
		co = transform.childCount;
		if(transform.childCount == 0){
			Vector3 localOffset = new Vector3(Random.Range(-x/2, x/2), Random.Range(-y/2, y/2), 0);
			Vector3 worldOffset = transform.TransformDirection(localOffset);
			  
			GameObject go = Instantiate(prefab, transform.position+worldOffset,Quaternion.identity) as GameObject;
			go.transform.parent = transform;
			go.GetComponent<ItemAllign>().Planet = Planet;
			go.GetComponent<ItemAllign>().r = MaxScale;
		} 
	}
}
