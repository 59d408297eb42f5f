using UnityEngine;

/// <summary>
/// Adds fuel when a vehicle hits this power-up.
/// </summary>
public class FuelTank : PowerUP {

	int fuelAmount= 50;

	void Start () {
	
	}

	void Update () {
	
	}

	protected override void hitByVehicle(Collider c) {
		// Fuel goes to the shared Engine instance, not to the Engine on the colliding object.
		Engine.instance.addFuel(fuelAmount);
	}
}
