/*
 * Keeps this wheel model on the ground under its WheelCollider, but only while GameData reports a
 * run in progress.
 */
using UnityEngine;

public class WheelAnimation : MonoBehaviour {
	public WheelCollider wheelCol;	

	// Use this for initialization
	void Start () {
	
	}

	// http://answers.unity3d.com/questions/29581/rotating-rigidbody-wheels-to-match-wheel-colliders.html
	private void UpdateWheelHeightBasedOnSuspension (Transform rotatingWheel, WheelCollider collider) 
	{
		WheelHit hit;
		if (collider.GetGroundHit (out hit)) 
		{
			// The wheel centre sits one radius above the contact point. After that, only its
			// height is kept, and local x and z come from the collider.
			rotatingWheel.position = hit.point + collider.transform.up * collider.radius;

			Vector3 temp = wheelCol.transform.localPosition;
			temp.y = rotatingWheel.localPosition.y;

			rotatingWheel.localPosition = temp;
		}
		else 
		{
			// When the wheel is airborne, it hangs at full suspension extension.
			rotatingWheel.position = collider.transform.position - collider.transform.up * collider.suspensionDistance;
		}
	}

	// Update is called once per frame
	void Update () {
		if (GameData.instance.isRun) {
			UpdateWheelHeightBasedOnSuspension (transform, wheelCol);
		}
	}
}
