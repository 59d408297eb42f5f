/*
 * Briefly shows a linked exit object, moves the colliding vehicle to that object's position, and
 * hides the object again half a second later.
 */
using UnityEngine;

public class AHole : PowerUP {
	public GameObject bHole;

	void Start () {
	
	}

	void Update () {
	
	}

	void showBHole(){
		bHole.SetActive(true);
	}

	void hideBHole(){
		bHole.SetActive(false);
	}

	protected override void hitByVehicle(Collider c) {
		showBHole();
		// Invoke looks up hideBHole by name, so renaming that method breaks the delayed hide.
		this.Invoke("hideBHole", 0.5f);
		c.transform.position = bHole.transform.position;
	}
}
