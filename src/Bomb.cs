/*
 * Blows up when a vehicle enters its trigger, pushing nearby crates away and deactivating itself.
 */
using UnityEngine;

public class Bomb : FragileObstacle
{
	public float radius;
	public float power;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void explode() {
		Vector3 explosionPos= transform.position;
		// Collects every collider within radius of the bomb's centre.
		Collider[] colliders= Physics.OverlapSphere(explosionPos, radius);
		foreach (Collider hit in colliders)
		{
			if (!hit) {
				continue;
			}

			// Only objects tagged Crate that have a rigidbody are pushed; the force of 3 lifts
			// them as well as pushing them out.
			if (hit.rigidbody != null && hit.tag == "Crate") {
				hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0F); 

				Crate c= (Crate)hit.gameObject.GetComponent("Crate");
				if (c != null) {
					c.bombed();
				}
			}


		}
		// Runs after the loop, so every crate in range is handled first.
		destroySelf();
	}

	void OnTriggerEnter(Collider c) {
		if (c.gameObject.tag == "Vehicle") {
			explode();
		}
	}
}
