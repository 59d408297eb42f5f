/*
 * Places pooled accessories one after another along x, each accessoryGap beyond the last placed
 * one. While the pool reports unused objects, Update takes one per frame and places it either on
 * the surface below or level with the previous one. lastAccessoryPosition starts at
 * lastAccessory's position and changes only when a placement succeeds.
 */
using UnityEngine;

public class AccessoryManager : MonoBehaviour {
	public GameObject lastAccessory;
	private Vector3 lastAccessoryPosition;
	public float accessoryGap = 25.00f;
	public bool shouldPutOnSurface = true;
	// Use this for initialization
	void Start () {
		AccessoryPool.init();
		lastAccessoryPosition = lastAccessory.transform.position;
	}
	private bool needAccessory () {
		return !AccessoryPool.empty();
	}

	private void placeAccessory (GameObject go) {
		Accessory a = go.GetComponent<Accessory>();
		if(shouldPutOnSurface){
			// The ray starts 500 units above the next slot so it begins above the ground; for
			// example, a previous accessory at (100, 3, 0) with gap 25 starts the ray at (125,
			// 503, 0).
			go.transform.position = lastAccessoryPosition + new Vector3(accessoryGap, 500, 0);
			RaycastHit hit;
			if(Physics.Raycast(go.transform.position, Vector3.down, out hit, Mathf.Infinity)){
				go.transform.position = hit.point;
				lastAccessoryPosition = go.transform.position;
				a.placed();
			}else{
				// With no hit, lastAccessoryPosition is left unchanged, so the next placement
				// tries the same slot again.
				AccessoryPool.recycle(go);
			}
		}else{
			go.transform.position = lastAccessoryPosition + new Vector3(accessoryGap, 0, 0);
			lastAccessoryPosition = go.transform.position;
			a.placed();
		}
	}

	// Update is called once per frame
	void Update () {
		if(needAccessory()){
			placeAccessory(AccessoryPool.unused());
		}
	}
}
