using UnityEngine;

public class Shake : MonoBehaviour {
	
	IRageSpline rageSpline;
	Vector3[] origin;
	public Vector2 shakeSize;
	
	void Awake() {
		rageSpline = GetComponent(typeof(RageSpline)) as IRageSpline;
		origin = new Vector3[rageSpline.GetPointCount()];
		for(var i = 0; i < origin.Length; i++) {
			origin[i] = rageSpline.GetPosition(i);
		}
	}
	void Update () {
		var count = rageSpline.GetPointCount();
		
		for(var i = 0; i < count; i++) {
			
			// Each frame's offset is taken from the point's own position, so the shake stays around it.
			var position = origin[i];
			var offset = new Vector3(Random.Range(-0.5f * shakeSize.x, 0.5f * shakeSize.x), Random.Range(-0.5f * shakeSize.y, 0.5f * shakeSize.y), 0);
			rageSpline.SetPoint(i, position + offset);
		}
		
		rageSpline.RefreshMesh(true, true, false);
	}
}
