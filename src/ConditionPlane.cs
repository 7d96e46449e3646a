using UnityEngine;

/// <summary>
/// A condition marker that follows its grounded animal and goes once the animal is gone.
/// </summary>
public class ConditionPlane : MonoBehaviour {
	public Transform Target;

	void Update () {
		if(Target == null){
			Destroy(gameObject);
			return;
		}
		transform.position = Target.position;
	}
}
