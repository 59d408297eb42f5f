using UnityEngine;

/// <summary>
/// Base of the pick-ups: a trigger contact from an object tagged "Vehicle" calls hitByVehicle and
/// plays the pick-up sound unless sound is off.
/// </summary>
public class PowerUP : MonoBehaviour {

	void OnTriggerEnter(Collider c) {
		if (c.gameObject.tag != "Vehicle") {
			return;
		}
		hitByVehicle(c);
		if (!GameData.instance.soundOff) {
			SoundManager.getInstance("Game").playEffect(SoundManager.Effect.pickup_item);
		}
	}

	protected virtual void hitByVehicle(Collider c) {
	}
}
