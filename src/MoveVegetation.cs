/*
 * Leapfrogs three vegetation objects 210 units forward along x whenever they come too near this
 * object.
 */
using UnityEngine;

public class MoveVegetation : MonoBehaviour {
	
	// Use this for initialization
	public GameObject veg1;
	public GameObject veg2;
	public GameObject veg3;
	
	public float length = -76f;
	void Start () {
	
	}

	void checkVegs(){
		checkVeg(veg1);
		checkVeg(veg2);
		checkVeg(veg3);
	}

	void checkVeg(GameObject veg){
		// For example, with this object at x=0 and a plant at x=50, 0-50=-50 is above -76, so the
		// plant moves to x=260.
		if((gameObject.transform.position.x - veg.transform.position.x)>length){
			Vector3 newPos = veg.transform.position;
			newPos.x+=210f;
			veg.transform.position = newPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		checkVegs();
	}
}
