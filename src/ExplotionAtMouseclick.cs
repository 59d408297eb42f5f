using UnityEngine;

//This class will blow up all rigidbodies in the scene within a certain radius
public class ExplotionAtMouseclick : MonoBehaviour {
	
	//Our rigidbodies
	private Rigidbody[] rigidbodies;
	
	//Force and radius for the explotion
	public float force;
	public float radius;
	
	//Get all the rigidbodies on startup
	void Start () {
		// Only rigidbodies that exist at startup are collected; bodies spawned later are never
		// pushed.
		rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
	}

	// Update is called once per frame
	void Update () {
		//When we press the left mousebutton, trigger the explotion
		if(Input.GetMouseButtonDown(0)){
			
			//Get mouseposition and convert it from screen space to world space
			Vector3 mousePosition = Input.mousePosition;
			// This z is the distance in front of the camera where the screen point is placed in
			// world space.
			mousePosition.z = 1;
			Vector3 explotionPosition = Camera.main.ScreenToWorldPoint(mousePosition);
			
			//Loop through all the rigidbodies and apply the explotion force
			foreach (Rigidbody body in rigidbodies){
				// Bodies farther than radius from the point get no force.
				body.AddExplosionForce(force, explotionPosition, radius);	
			}
		}	
	}
}
