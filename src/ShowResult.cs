/*
 * Shows or hides a result panel by moving it. It sits off-screen at y -2000 when hidden and near
 * the origin when shown, with the win or lose texture active by the flag and the progress display
 * moved to y -3.
 */
using UnityEngine;

public class ShowResult : MonoBehaviour {
	public GameObject winTexture;
	public GameObject lostTexture;
	public GameObject progressDisplay;

	public void init () {
		hide();
	}

	public void hide () {
		transform.localPosition = new Vector3(0f, -2000f, 0f);
	}

	public void show(bool won){
		transform.localPosition = new Vector3(0f, 0f, 5f);
		winTexture.SetActive(won);
		lostTexture.SetActive(!won);
		Vector3 lP = progressDisplay.transform.localPosition;
		lP.y = -3f;
		progressDisplay.transform.localPosition = lP;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
