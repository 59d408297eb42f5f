/*
 * Pushes the body down and spins it around z on each physics step while its Prop is active.
 */
using UnityEngine;

public class Rolling : MonoBehaviour {
	public float moveForce;
	public float gravity;

	public Prop prop;

	void Start () {
		prop = GetComponent(typeof(Prop)) as Prop;
	}
	
	void FixedUpdate () {
		
		if (prop.activeProp) {
			GetComponent<Rigidbody>().AddForce(gravity * Vector3.down * Time.fixedDeltaTime , ForceMode.Force);
			// Torque shrinks as horizontal speed grows, and the 0.1 keeps the divisor above zero:
			// with moveForce 10 and a step of 0.02 it is 2 at rest.
			GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, (moveForce * Time.fixedDeltaTime  / (Mathf.Abs(GetComponent<Rigidbody>().velocity.x) + 0.1f))), ForceMode.Force);
		}
	}
	
	void Update () {
	
	}
}
