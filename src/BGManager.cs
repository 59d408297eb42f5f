using UnityEngine;

public class BGManager : MonoBehaviour {
	public MidBGScrolling mbs;
	public GameObject vehicle;
	public tk2dSprite farBG;
	private bool shouldMove = true;
	public static BGManager instance;
	private bool is2inFrontOf1 = true;
	// Use this for initialization
	void Start () {
		// Only the first instance is kept; later ones only log a warning.
		if(instance == null){ //singleton
			instance = this;
		}else{
			Debug.LogWarning("multiple instances of bgmanager exists at the same time!");
		}
	}
	
	public void setMoving(bool moving){
		shouldMove = moving;
	}
	// Update is called once per frame
	void Update () {
		// Scroll is driven by horizontal velocity, so reversing scrolls the background back.
		if(shouldMove){
			//calc tex uv for midbg
			mbs.calcTexUVs(vehicle.rigidbody.velocity.x);
			
		}
	}
}
