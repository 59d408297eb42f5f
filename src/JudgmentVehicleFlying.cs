/*
 * Tracks whether the vehicle has left this collider and climbed. Contact records the vehicle's
 * height, leaving sets the flag, and isFlying is true only once the vehicle is more than 20 units
 * above that height.
 */
using UnityEngine;

public class JudgmentVehicleFlying : MonoBehaviour {
	public static JudgmentVehicleFlying instance;

	public bool _isFlying =false; 
	private float lastPosY;
	private Transform vehicle;

	void Awake(){

	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void  OnTriggerEnter ( Collider  c  ){
		if (c.tag == "Vehicle") {
		}
	}

	void  OnCollisionEnter ( Collision  c  ){
		// instance is set on a collision, not in Awake, so it stays null until something hits a
		// collider that has this script.
		instance = this;
		if (c.collider.tag == "Vehicle") {
			_isFlying = false;
			lastPosY = c.transform.localPosition.y;
			vehicle = c.transform;
		}
	}

	void OnCollisionExit ( Collision  c  ){
		if(c != null && c.collider != null){
			if (c.collider.tag == "Vehicle") {
				_isFlying = true;
			}
		}
	}

	public bool isFlying(){
		if(_isFlying && vehicle.localPosition.y - lastPosY > 20){
			return true;
		}
		return false;
	}
}
