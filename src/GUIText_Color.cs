using UnityEngine;
//! Simple script used to change a given GUIText's color.
[RequireComponent(typeof(GUIText))]
public class GUIText_Color : MonoBehaviour{
	public Color labelColor;
	/// <summary>
	/// Applied once at Awake. Later changes to labelColor have no effect.
	/// </summary>
	void Awake(){
		guiText.material.color = labelColor;
	}
	
}
