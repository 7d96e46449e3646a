/*
 * Moves the object backward along local Z each frame and destroys it once its local distance from
 * the parent's origin reaches dist.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class FilanHelperFly : MonoBehaviour {
	public float Speed = 10.0f;
	public float dist = 100;
	// Update is called once per frame
	void Update () {

		transform.localPosition -= Vector3.forward * Speed * Time.deltaTime;
		if(Vector3.Distance(transform.localPosition, Vector3.zero) >= dist){
			Destroy(gameObject);
		}
	}
}
