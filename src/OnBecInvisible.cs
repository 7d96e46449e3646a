/*
 * When this renderer stops being visible to every camera, deducts MinusPoints and destroys root.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class OnBecInvisible : MonoBehaviour {
		public GameObject root;
		public int MinusPoints = 5;
		void OnBecameInvisible(){
			Globals.LevelPoints-= MinusPoints;
			Destroy(root);
		}
}
