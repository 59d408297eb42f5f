/*
 * Starts an Everyplay screen recording as soon as the component starts.
 */
using UnityEngine;

public class Recording: MonoBehaviour {

	void Start () {
		Everyplay.SharedInstance.StartRecording();
	}

	void Update () {
	
	}
}
