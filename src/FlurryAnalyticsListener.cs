using UnityEngine;

public class FlurryAnalyticsListener : MonoBehaviour
{
	// flag indicating whether an instance has been found already
	private static bool _instanceFound = false;
		
	/// <summary>
	/// Only the first instance survives and persists across scene loads, so
	/// FlurryAnalytics.Instance() runs once per session.
	/// </summary>
	void Awake()
	{
		
		if (_instanceFound)
		{
			Destroy( this.gameObject );
			return;
		}
		
		_instanceFound = true;
		
		DontDestroyOnLoad( this );
		
		FlurryAnalytics.Instance();
	}
}
