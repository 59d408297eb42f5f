/*
 * Gives the vehicle three timed power-ups: a magnet that drags nearby coins toward it, a cloak
 * that fades the vehicle and then bombs nearby crates when it ends, and an anti-gravity field that
 * holds crates near a fixed height. Public methods only record a start time and set a flag. Update
 * then applies each active effect every frame and ends it once its duration in level seconds has
 * passed.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour {

	private const float PULL_COIN_SPEED_MODIFIER = 13f;
	private const float upWardGravityValue = -100;

	public GameObject foreWheelTex;
	public GameObject backWheelTex;


	// Magnetic variables
	private bool isMagnetic;
	private float magDuration = 10;
	private float magBegin;
	private float magRadius = 130;

	// Cloak variables
	private bool cloaking;
	private float cloakDuration = 10;
	private float cloakBegin;

	// AntiGravity Variables
	private bool agActive;
	private float agDuration = 10;
	private float agBegin;
	private float agRadius = 1500;


	/// <summary>
	/// Calling this again while active restarts the 10-second window instead of extending it.
	/// </summary>
	public void becomeMagnetic() {
		magBegin = Time.timeSinceLevelLoad;
		isMagnetic = true;
	}

	private void deMagnetic() {
		isMagnetic = false;
		magBegin = 0f;
	}

	private void checkMagnetic() {
		if ((Time.timeSinceLevelLoad - magBegin) > magDuration) {
			deMagnetic();
		}

		if (isMagnetic) {
			pullCoins();
		}
	}

	private void pullCoins() {
		
		Vector3 playerPos = transform.position;

		Collider[] colliders = Physics.OverlapSphere(playerPos, magRadius);
		foreach (var collider in colliders) {
			if (collider != null && collider.tag == "Coin") {
				Vector3 coinPos = collider.transform.position;
				// Subtracting the direction pointing away from the player moves each coin toward
				// the vehicle, and faster as the vehicle speeds up. At speed 50, a coin shifts 5
				// units per frame.
				collider.transform.position -= ((rigidbody.velocity.magnitude/10) * (coinPos - playerPos).normalized);
			}
		}
	}

	public void cloak() {
		cloaking = true;
		Vector3 temp = transform.position;
		temp.z = -5f;
		transform.position = temp;
		cloakBegin = Time.timeSinceLevelLoad;
		// The cloak moves the vehicle to z -5 and sets half alpha on the body and both wheels.
		// deCloak undoes both, setting z back to 0 and alpha back to 1.
		renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
		foreWheelTex.renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
		backWheelTex.renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
	}

	private void deCloak() {
		cloaking = false;
		Vector3 temp = transform.position;
		temp.z = 0f;
		transform.position = temp;
		cloakBegin = 0f;
		renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f, 1));
		foreWheelTex.renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f, 1));
		backWheelTex.renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f, 1));
	}

	private void checkCloak() {
		if (cloaking && (Time.timeSinceLevelLoad - cloakBegin) > cloakDuration) {
			// Crates are bombed before decloaking, so the search sphere is centred on the cloaked
			// position, and its radius is magRadius.
			bombNearbyCrates();
			deCloak();
		}
	}

	private void bombNearbyCrates() {
		Vector3 playerPos = transform.position;
		
		Collider[] colliders = Physics.OverlapSphere(playerPos, magRadius);
		foreach (var collider in colliders) {
			if (collider != null && collider.tag == "Crate") {
				Crate crate = (Crate)collider.GetComponent("Crate");
				if (crate != null) {
					crate.bombed();
				}
			}
		}
	}

	public void activateAntiG() {
		agBegin = Time.timeSinceLevelLoad;
		agActive = true;
	}

	public void deactivateAntiG() {
		agBegin = 0f;
		agActive = false;
	}

	private void checkAntiG() {
		if (agActive && (Time.timeSinceLevelLoad - agBegin > agDuration)) {
			deactivateAntiG();
		}

		if (agActive) {
			Vector3 playerPos = transform.position;
			Collider[] colliders = Physics.OverlapSphere(playerPos, agRadius);
			foreach (var collider in colliders) {
				if (collider.tag == "Crate") {
					RaycastHit hit;
					if (Physics.Raycast(collider.transform.position, Vector3.down, out hit)) {
						float distance = hit.distance;
						// This works out to 100 minus the distance. A crate 300 units above the
						// hit gets an acceleration of -200, and one 50 units above gets +50, so
						// crates settle near 100 units up.
						float gravity = ((distance-100)/100) * upWardGravityValue;
						Crate crate = (Crate) collider.gameObject.GetComponent("Crate");
						crate.loseGravity();
						collider.rigidbody.AddForce(new Vector3(0, gravity, 0), ForceMode.Acceleration);
					}
				}
			}
		}
	}

	void Start () {
		deMagnetic ();
	}

	void Update () {
		checkMagnetic ();
		checkCloak ();
		checkAntiG ();
	}
}
