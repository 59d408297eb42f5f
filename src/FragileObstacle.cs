using UnityEngine;

/// <summary>
/// Base for objects that disappear when hit. Subclasses call destroySelf.
/// </summary>
public class FragileObstacle : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	protected void destroySelf(){
		// Deactivates the object instead of destroying it, so it still exists and can be turned
		// back on.
		gameObject.SetActive(false);
	}
}
