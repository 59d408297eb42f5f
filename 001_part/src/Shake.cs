using UnityEngine;

public class Shake : MonoBehaviour {
	
	IRageSpline rageSpline;
	public Vector2 shakeSize;
	
	void Awake() {
		rageSpline = GetComponent(typeof(RageSpline)) as IRageSpline;
	}
	void Update () {
		var count = rageSpline.GetPointCount();
		
		for(var i = 0; i < count; i++) {
			
			// This reads the already shaken position, so offsets add up frame after frame instead
			// of resetting.
			var position = rageSpline.GetPosition(i);
			var offset = new Vector3(Random.Range(-0.5f * shakeSize.x, 0.5f * shakeSize.x), Random.Range(-0.5f * shakeSize.y, 0.5f * shakeSize.y), 0);
			rageSpline.SetPoint(i, position + offset);
		}
		
		rageSpline.RefreshMesh(true, true, false);
	}
}
