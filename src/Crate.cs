/*
 * Breaks when a vehicle hits it hard enough, gets pushed out by bombs, and can float for a while.
 */
using UnityEngine;

public class Crate : FragileObstacle
{
	private float explosionPivot= 50;

	public void bombed() {
		Vector3 pos = transform.position;
		// Bombing moves the crate to z = 5, on top of the explosion force from Bomb.
		pos.z = 5.0f;
		transform.position = pos;
	}

	protected void playExplosionMovie()
	{

	}

	void OnCollisionEnter(Collision collision) 
	{ 
		Debug.Log(collision.collider.tag);
		// Both tests must pass: a total impact force above 50, and a collider tagged Vehicle.
		if (collision.impactForceSum.magnitude > explosionPivot && 
		    collision.collider.tag == "Vehicle") {
			playExplosionMovie();
			destroySelf();
		}
	} 

	public void loseGravity(){
		rigidbody.useGravity = false;
		// Each call schedules its own restore, so a second call within 10 seconds is undone by the
		// first call's timer.
		this.Invoke("regainGravity", 10.0f);
	}

	void regainGravity(){
		rigidbody.useGravity = true;
	}

	void checkAntiGravity(){
	}
		
	void Start () {
	
	}

	void Update () {
		checkAntiGravity();
	}
}
