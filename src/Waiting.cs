using UnityEngine;

public class Waiting : MonoBehaviour {

	public GameObject waiting;
	public GameObject doneBtn;

	float allTime;

	// Use this for initialization
	void Start () {
		Everyplay.SharedInstance.PlayLastRecording ();
		// Frees assets left unreferenced by the previous scene.
		Resources.UnloadUnusedAssets ();
	}
	
	// Update is called once per frame
	void Update () {
		allTime += Time.deltaTime;

		// After 3 seconds, the waiting indicator is replaced by the done button.
		if (allTime > 3.0f) {
			waiting.SetActive(false);
			doneBtn.SetActive(true);
		}
	}

	void done() {
		Application.LoadLevel("Garage");
	}
}
