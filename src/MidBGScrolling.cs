using UnityEngine;

public class MidBGScrolling : MonoBehaviour {
	private Mesh m;
	public Material midBGMaterial;
	Vector2 scrollStep = new Vector2( 0.005f, 0 );
	
	void Start () {
		
		MeshFilter mf = (MeshFilter)gameObject.AddComponent("MeshFilter");
		MeshRenderer meshr =  (MeshRenderer)gameObject.AddComponent("MeshRenderer");
		m = new Mesh();
		// m must exist first because this writes its vertices. Vertices must also be set before
		// triangles index them.
		makePixelPerfect();
		
		
		//change mesh's texture coordination
		Vector2[] nUV = new Vector2[4];
		// Same order as the vertices: bottom-left, bottom-right, top-left, top-right.
		nUV[0] = new Vector2(0,0);
		nUV[1] = new Vector2(1,0);
		nUV[2] = new Vector2(0,1);
		nUV[3] = new Vector2(1,1);//create original UV
		m.uv = nUV;
		
		m.triangles = new int[]{0,2,1,2,3,1};
		m.RecalculateNormals();
		
		mf.mesh = m;
		
		meshr.material = midBGMaterial;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void makePixelPerfect(){
		float cameraSize = Camera.main.orthographicSize;
		Vector3[] newVertices = new Vector3[4];
		// With size 24, the half-width is 24.21 and the half-height 10.05. After the 2.4 factor
		// they become 58.11 and 24.12.
		float viewRectHalfWidth = cameraSize/960f*1937/2f;
		float viewRectHalfHeight = cameraSize/960f*804/2f;
		//appropriate for the camera's view
		newVertices[0] = new Vector3(-viewRectHalfWidth, -viewRectHalfHeight,0)*2.4f;
		newVertices[1] = new Vector3(viewRectHalfWidth, -viewRectHalfHeight,0)*2.4f;
		newVertices[2] = new Vector3(-viewRectHalfWidth, viewRectHalfHeight,0)*2.4f;
		newVertices[3] = new Vector3(viewRectHalfWidth, viewRectHalfHeight,0)*2.4f;
		//modify mesh's vertex coordination
		m.vertices = newVertices;
	}

	public void calcTexUVs(float vehicleSpeed){
		int vertexCount = m.uv.Length;
		Vector2[] UVs = m.uv;
		for( int i=0; i<vertexCount; i++ ) {
			// Each call shifts UVs by speed × 0.00001. This is per frame, not scaled by frame
			// time. Speed 20 gives 0.0002.
			UVs[i] += scrollStep * vehicleSpeed * 0.002f;
		}
		
		// Assign the array of modified UVs back to the mesh.
		m.uv = UVs;
	}
}
