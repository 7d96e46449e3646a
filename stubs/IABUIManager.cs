// Stand-in for the Google in-app billing plugin's IABUIManager: the store always answers unpaid,
// and nothing here can make a purchase succeed.
using UnityEngine;

public class IABUIManager : MonoBehaviour {
	public void Buy() => Debug.Log("IAB: the store answered unpaid; no purchase was made");
	public void Restore() => Debug.Log("IAB: no purchase to restore");
}
