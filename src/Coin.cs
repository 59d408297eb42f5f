/*
 * Collectible that adds its coinValue when a vehicle passes through it, plays a sound, starts a
 * flying-coin effect and then deactivates.
 */
using UnityEngine;

public class Coin : FragileObstacle {

	public bool shouldPlaceNearGround= false;
	public Vector3 groundOffset= new Vector3(0.0f, 3.0f, 0.0f);
	public int coinValue;

	void Start () {
		// Casts a ray straight down and lifts the coin above the hit point. For example, ground at
		// y = 0 with the default offset puts the coin at y = 3. If nothing is hit, the coin keeps
		// its position.
		if (shouldPlaceNearGround) {
			RaycastHit hit;
			if (Physics.Raycast(transform.position, -Vector3.up, out hit)) {
				transform.position= hit.point + groundOffset;
			}
		}
	}
	
	void Update () {
	
	}

	void addCoin(){
		GameManager.addCoinNoSave(coinValue);
	}

	void OnTriggerEnter(Collider c) {
		if (c.gameObject.tag == "Vehicle") {
			if (!GameData.instance.soundOff) {
				SoundManager.getInstance("Game").playEffect(SoundManager.Effect.coin);
			}

			addCoin();

			// The effect starts 2 units above the vehicle, not above the coin.
			CoinFlying.getInstance().initFly(c.transform.position + new Vector3(0.0f, 2.0f, 0.0f), 
			                               coinValue);

			destroySelf();
		}
	}
}
