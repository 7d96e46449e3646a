/*
 * Spins the object steadily, with rotation in degrees per second, around local or world axes.
 */
using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{	
	public Vector3 rotation = new Vector3(0f,0f,0f);		// degrees per second
	public Space space = Space.Self;
	
	
	private void Update()
	{
		transform.Rotate(rotation * Time.deltaTime, space);
	}
}
