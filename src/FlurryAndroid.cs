/*
 * Keeps one Flurry analytics session open while the app is in the foreground. The object survives
 * scene loads, starts a session on Start and on resume, and ends the session on pause and on quit.
 */
using UnityEngine;

public class FlurryAndroid : MonoBehaviour {

	void Start() 
	{ 
		DontDestroyOnLoad(gameObject); 
		
		//Insert your Flurry application key here.
		FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY"); 
		Debug.Log("FlurryAgent.Instance.onStartSession(YOUR_FLURRY_API_KEY)");
	} 
	
	// pause (for switching to background) - end Flurry session 
	void OnApplicationPause(bool pause) 
	{ 
		if (pause) { 
			FlurryAgent.Instance.onEndSession();
			Debug.Log("FlurryAgent.Instance.onEndSession()");
		} else { 
			FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
			Debug.Log("FlurryAgent.Instance.onStartSession(YOUR_FLURRY_API_KEY)");
		} 
	}
	
	//stop - end Flurry session 
	void OnApplicationQuit() 
	{ 
		FlurryAgent.Instance.onEndSession();
		
		Debug.Log("FlurryAgent.Instance.onEndSession()");
	} 
	
	
	// Update is called once per frame
	void Update () {
	}
}
