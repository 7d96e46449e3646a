/*
 * Snaps an object onto the planet surface by casting a ray from 10 units out along its outward
 * normal back toward the centre, up to 30 units long, and turning its up axis to the surface
 * normal.
 */
using UnityEngine;

public class AnimalOnGroundHit : MonoBehaviour {
	public Transform child;
	public bool isAlreanyOnGroundAnimal;
	
	private bool isAllign;

	private RaycastHit hit; 
	Vector3 normal = Vector3.zero;

	void Start () {
		normal = (transform.position-Globals.Planet.position);		
		normal.Normalize ();
        if (Physics.Raycast(transform.position + 10 * normal, Globals.Planet.position - transform.position, out hit, 30))
        {
            transform.rotation = Quaternion.FromToRotation (Vector3.up, hit.normal); 
			transform.position = hit.point + hit.normal;	
			// A flagged animal is removed when the surface below is not on layer 10.
			if ((hit.transform.gameObject.layer != 10) && (isAlreanyOnGroundAnimal))
				Destroy (gameObject);
        }
	}
	
	void Update () {
		normal = (transform.position-Globals.Planet.position);		
		normal.Normalize ();				
	}
	
	void FixedUpdate () {		
		if (!isAllign)
		if (Physics.Raycast (transform.position+10*normal,Globals.Planet.position-transform.position,out hit,30))			
		{										
			transform.rotation = Quaternion.FromToRotation (Vector3.up, hit.normal); 
			transform.position = hit.point ;	
			isAllign = true;
		}
	}
}
