/*
 * Moves the object each frame at speed along a direction fixed at start, optionally drifting by
 * gravity too.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30f;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	
	public bool gravity = false;
	
	
	private Vector3 dir;
	
	private void Start()
	{
		dir = new Vector3(
			Random.Range(0f, 360f), 
			Random.Range(0f, 360f),
			Random.Range(0f, 360f)
		).normalized;
		
		// Scaling by axis masks components; the default keeps only z.
		dir.Scale(axis);
		dir += baseDir;
	}
	
	private void Update()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		
		if (gravity)
		{
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
