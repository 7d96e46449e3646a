/*
 * Spins the object about its local z axis at minus 100 degrees per second.
 */
using UnityEngine;

public class PreloadContent: MonoBehaviour
{
	
	void Update()
	{
		transform.localRotation *= Quaternion.Euler(0, 0, -Time.deltaTime * 100);
	}
}
