using UnityEngine;

public class Magnet : PowerUP {

	void Start () {
	
	}

	void Update () {
	
	}

	protected override void hitByVehicle(Collider c) {
		// Colliders without a Vehicle on the same object get nothing.
		Vehicle v= (Vehicle)c.gameObject.GetComponent("Vehicle");
		if (v != null) {
			v.becomeMagnetic();
		}
	}
}
