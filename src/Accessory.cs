using UnityEngine;

public class Accessory : MonoBehaviour {
	private Bounds b;
	private float distanceLimit;
	public bool recycled = false;
	void Start(){
		b = getMeshBounds(this.gameObject);
		// Half the visible width plus half the accessory's width. With orthographic size 24 on a
		// 16:9 screen that is 42.67 + extents.x.
		distanceLimit = Camera.mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height) + b.extents.x;
	}
	//when the accesory is recycled by the pool and put out 
	public void placed () {
		recycled = false;
		// Bounds are in world space, so they are rebuilt after the pool moves the object.
		b = getMeshBounds (this.gameObject);
	}
	void Update () {//position by the accessory manager
		distanceLimit = Camera.mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height) + b.extents.x;
		// The center must be more than distanceLimit left of the camera, which puts the accessory
		// fully past the left edge. Only accessories not yet marked recycled are handed back.
		if((Camera.mainCamera.transform.position - b.center).x > distanceLimit && recycled == false){
			AccessoryPool.recycle(gameObject);
		}

	}

	// function to  calc mesh bounds of the game object with children's mesh
	public static Bounds getMeshBounds(GameObject root){
		MeshFilter[] meshFilters = root.GetComponentsInChildren<MeshFilter>();
		MeshFilter meshFather = root.GetComponent<MeshFilter>();
		// With no MeshFilter at all, a zero-size box at the origin is returned.
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		bool first = true;

		if(meshFather != null){
			Vector3 fatherBoundMax = meshFather.transform.TransformPoint(meshFather.mesh.bounds.max);
			Vector3 fatherBoundMin = meshFather.transform.TransformPoint(meshFather.mesh.bounds.min);
			b = new Bounds((fatherBoundMax+fatherBoundMin)/2f, fatherBoundMax - fatherBoundMin);
		}
		foreach(MeshFilter mf in meshFilters)
		{
			//find the global coordinate x of bounds by "transform"
			Vector3 childBoundMax = mf.transform.TransformPoint(mf.mesh.bounds.max);
			Vector3 childBoundMin = mf.transform.TransformPoint(mf.mesh.bounds.min);
			if(first){
				first = false;
				b = new Bounds((childBoundMax+childBoundMin)/2f, childBoundMax - childBoundMin);
			}
			else{
				b.Encapsulate(childBoundMax);
				b.Encapsulate(childBoundMin);
			}
		}
		return b;
	}
}
