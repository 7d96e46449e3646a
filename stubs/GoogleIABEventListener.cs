// Stand-in for the Google in-app billing plugin's event listener: MainMenu only declares it.
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour { }
