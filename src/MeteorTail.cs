/*
 * Stretches the tail along X with speed: velocity/10 clamped to 1–1.5, so 12 units per second
 * gives a scale of 1.2.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class MeteorTail : MonoBehaviour {
	public Transform tail;
	private float AddScale;
	
	void Update () {
		AddScale = rigidbody.velocity.magnitude/10;
		AddScale = Mathf.Clamp(AddScale,1f,1.5f);
		tail.localScale = new Vector3(AddScale,1,1);
	}
}
