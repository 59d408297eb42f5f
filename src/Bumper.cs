/*
 * When a collider tagged Creature enters this trigger, it slows the parent's Engine, knocks the
 * creature up and forward with bumper and block scaling, and then disables the creature's
 * collider.
 */
using UnityEngine;

public class Bumper : MonoBehaviour {
	public float hitForce = 90000f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnTriggerEnter(Collider c) {
		if (c.gameObject.tag == "Creature") {
			
			GameObject body = transform.parent.gameObject;
			Engine e = (Engine) body.GetComponent("Engine");
			roadBlocks rb = (roadBlocks) c.gameObject.GetComponent(typeof(roadBlocks));
			e.loseSpeed(rb!=null?rb.lvl:1);
			float multiplier = rb != null ? rb.hitForceMultiplier : 1f;
			// Example: hitForce 90000, collisionSpeedLoss 0.1 and multiplier 1 give a force of
			// (81000, 81000, 0).
			c.rigidbody.AddForce(new Vector3(hitForce, hitForce, 0) * (1-e.collisionSpeedLoss) * multiplier);
			if (rb != null) {
				rb.beginRotating();
			}
			c.collider.enabled = false;
		}
	}
}
