using UnityEngine;

public class AutoZoom : MonoBehaviour {

	
	private float PROPORTION = 0.75f;

	// Use this for initialization
	void Start () {
		// Scales the object down as the screen gets taller than 3:4. E.g. a 2:3 screen gives k =
		// 1.5, so the scale is divided by 2.
		float k = (float)Screen.height / (float)Screen.width;
		
		gameObject.transform.localScale /= (k/PROPORTION);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
