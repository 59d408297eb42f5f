/*
 * Gives a vehicle's engine N2O acceleration and changes the displayed expression.
 */
using UnityEngine;

public class N2O : PowerUP {

	void Start () {
	
	}

	void Update () {
	
	}

	protected override void hitByVehicle(Collider c) {
		// Both effects need an Engine component on the colliding object itself. Without one,
		// nothing happens.
		Engine e= (Engine)c.gameObject.GetComponent("Engine");
		if (e != null) {
			e.useN2OAcceleration();
			ExpressionsManager.instance.setExpressions(ExpressionsType.EXCITED, 3);
		}
	}
}
