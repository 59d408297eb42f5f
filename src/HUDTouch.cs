using UnityEngine;

public class HUDTouch : MonoBehaviour {
	Camera gui_camera;
	public bool touching = false;
	// Use this for initialization
	void Start () {
		GameObject guiCameraObject = GameObject.Find("GUI Camera");
		gui_camera = guiCameraObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		// Cleared every frame so a released finger stops the press.
		touching = false;
		foreach(Touch touch in Input.touches){
			// Make sure that the touch is in the right phase between its beginning and end...
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Began){
				// Transform the touched screen position into a world space ray...
				Ray r = gui_camera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				// Each active touch overwrites the result, so only the last touch in the list
				// decides.
				touching = (Physics.Raycast(r, out hit) && (hit.transform).Equals(transform) );
			}
			else{
				touching = false;
			}
		}
	}
}
