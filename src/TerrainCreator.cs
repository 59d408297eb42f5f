using UnityEngine;
using System.Collections;

/// <summary>
/// Builds the ground from every object tagged PathNode: one mesh with collider for the solid
/// ground, plus a separate surface strip drawn in front of it.
/// </summary>
public class TerrainCreator : MonoBehaviour
{
	ArrayList terrainNodes;

	public static float beginningOfStageX;

	float currentWidth;
	
	public PhysicMaterial terrainMaterial;
	public Material terrainGraphicalMaterial;
	public Material terrainSurfaceMaterial;

	/// <summary>
	/// Together with pixelHeight this converts texture pixels to world units: 48 units span 960
	/// pixels, so a 96-pixel texture gives a 4.8-unit strip.
	/// </summary>
	float scaleHeight = 48;
	float pixelHeight = 960;

	static float roadWidth = 30f;	// width of the road
	static float TERRAIN_BOTTOM = -24f;	// y-coordinate of the bottom of the terrain

	// return 6 vertices which can form 2 triangles
	static Vector3[] verticesFromPoints(Vector3 start, Vector3 end)
	{
		Vector3[] newVertices = new Vector3[6];

		// first use 4 vertices to form two triangles
		newVertices[2] = start;
		newVertices[3] = end;
		newVertices[4] = start;
		newVertices[5] = end;

		newVertices[2].z = -roadWidth/2;
		newVertices[3].z = -roadWidth/2;
		newVertices[4].z = roadWidth/2;
		newVertices[5].z = roadWidth/2;

		// other 2 vertices are on the bottom
		newVertices[0] = start;
		newVertices[1] = end;

		newVertices[0].y = TERRAIN_BOTTOM;
		newVertices[1].y = TERRAIN_BOTTOM;

		return newVertices;
	}

	// create a segment between start and end
	void createSegment(Vector3 start, Vector3 end, int index)
	{
		// create a new GameObject
		GameObject segment = new GameObject("segment_"+index);
		segment.tag = "Terrain";
		segment.transform.parent = gameObject.transform;
		
		// add a Mesh and a Mesh Renderer
		Mesh mesh = new Mesh();
		segment.AddComponent("MeshFilter");
		segment.AddComponent("MeshRenderer");

		// generate 6 vertices
		mesh.vertices = verticesFromPoints(start, end);
		// generate uv coordinate
		Vector2 upperLeft = new Vector2(start.x, start.y);
		Vector2 upperRight = new Vector2(end.x, end.y);
		Vector2 lowerLeft = new Vector2(start.x, TERRAIN_BOTTOM);
		Vector2 lowerRight = new Vector2(end.x, TERRAIN_BOTTOM);

		Texture texture = terrainGraphicalMaterial.GetTexture("_MainTex");
		float textureSizeX = texture.width;
		float textureSizeY = texture.height;
		Vector2[] uvs = new Vector2[mesh.vertices.Length];

		// The +240 offset shifts y into the texture's vertical range, and currentWidth carries the
		// running x so the texture continues across segments instead of restarting at each one.
		uvs[0] = new Vector2(currentWidth/textureSizeX, (lowerLeft.y+240)/textureSizeY);
		uvs[1] = new Vector2((currentWidth + end.x - start.x)/textureSizeX, (lowerRight.y+240)/textureSizeY);
		uvs[2] = new Vector2(currentWidth/textureSizeX, (upperLeft.y+240)/textureSizeY);
		uvs[3] = new Vector2((currentWidth + end.x - start.x)/textureSizeX, (upperRight.y+240)/textureSizeY);
		uvs[4] = new Vector2(0f, 2f);
		uvs[5] = new Vector2(1f, 2f);

		// Must run after the uvs above are computed, because they read the width accumulated
		// before this segment.
		currentWidth += end.x - start.x;

		mesh.uv = uvs;

		// build triangles
		mesh.triangles = new int[] {1, 0, 2, 2, 3, 1, 2, 4, 5, 5, 3, 2};  // reverse normal

		mesh.RecalculateNormals();

		MeshFilter filter = (MeshFilter)segment.GetComponent("MeshFilter");
		filter.mesh = mesh;

		MeshRenderer renderer = (MeshRenderer)segment.GetComponent("MeshRenderer");
		renderer.material = terrainGraphicalMaterial;

		// add a MeshCollider and set its material
		segment.AddComponent("MeshCollider");
		MeshCollider col = (MeshCollider)segment.GetComponent("MeshCollider");
		if(col)
		{
			// A convex collider is needed for the mesh collider to collide reliably with moving
			// rigidbodies.
			col.convex = true;
		}
		if(col && terrainMaterial)
		{
			col.material = terrainMaterial;
		}
	}

	/// <summary>
	/// Vertex layout: 0..count-1 are the nodes dropped to TERRAIN_BOTTOM, count..2count-1 are the
	/// nodes on the near road edge, 2count..3count-1 are the same on the far edge. Needs at least
	/// two nodes.
	/// </summary>
	void createMeshFromCoords()
	{
		GameObject newTerrain = new GameObject("Terrain");
		newTerrain.AddComponent<JudgmentVehicleFlying>();
		newTerrain.tag = "Terrain";
		newTerrain.transform.parent = gameObject.transform;
		
		Mesh mesh = new Mesh();
		newTerrain.AddComponent("MeshFilter");
		newTerrain.AddComponent("MeshRenderer");

		Texture texture = terrainGraphicalMaterial.GetTexture("_MainTex");
		// Dividing the texture size by 10 makes one texture repeat every tenth of its pixel size
		// in world units.
		float textureSizeX = texture.width/10f;
		float textureSizeY = texture.height/10f;

		int count = terrainNodes.Count;
		int i = 0;

		// generate vertices
		Vector3[] newVertices = new Vector3[3*count];

		// The vertex array is still all zeros here, so both values are 0 and uv x is measured from
		// world x = 0.
		float leftmostX = newVertices[0].x;
		float rightmostX = newVertices[1].x;
		float bottom = TERRAIN_BOTTOM;
		
		for(i=0; i<count; i++)
		{
			newVertices[i] = (Vector3) terrainNodes[i];
			newVertices[i].y = TERRAIN_BOTTOM;
		}
		for(i=count; i<2*count; i++)
		{
			newVertices[i] = (Vector3) terrainNodes[i-count];
			newVertices[i].z = -roadWidth/2;
			newVertices[i+count] = newVertices[i];
			newVertices[i+count].z = roadWidth/2;
		}

		// generate uv coordinates
		Vector2[] uvs = new Vector2[3*count];
		for(i=0; i<count; i++)
		{
			uvs[i] = new Vector2((newVertices[i].x-leftmostX)/textureSizeX, 0f);
		}
		for(i=count; i<2*count; i++)
		{
			uvs[i] = new Vector2((newVertices[i].x-leftmostX)/textureSizeX, (newVertices[i].y-bottom)/textureSizeY);
			uvs[i+count] = new Vector2((newVertices[i].x-leftmostX)/textureSizeX, (newVertices[i].y-bottom)/textureSizeY);
		}

		// build triangles
		int[] newTriangles = new int[12*count-12];
		// Each pass joins vertex v of one row to v+count of the next. Over 2count-2 passes this
		// covers the bottom-to-near wall and the near-to-far road top; v skips the bottom row's
		// last vertex, which has no next node to join.
		for(i=0; i<2*count-2; i++)
		{
			int v = i < count-1 ? i : i+1;
			newTriangles[6*i] = v;
			newTriangles[6*i+1] = v+count;
			newTriangles[6*i+2] = v+count+1;
			newTriangles[6*i+3] = v;
			newTriangles[6*i+4] = v+count+1;
			newTriangles[6*i+5] = v+1;
		}

		mesh.vertices = newVertices;
		mesh.uv = uvs;
		mesh.triangles = newTriangles;

		mesh.RecalculateNormals();
		
		MeshFilter filter = (MeshFilter)newTerrain.GetComponent("MeshFilter");
		filter.mesh = mesh;

		MeshRenderer renderer = (MeshRenderer)newTerrain.GetComponent("MeshRenderer");
		renderer.material = terrainGraphicalMaterial;
		
		// add a MeshCollider and set its material
		MeshCollider col = (MeshCollider)newTerrain.AddComponent("MeshCollider");
		if(col && terrainMaterial)
		{
			col.material = terrainMaterial;
		}

		// add Rigidbody to the terrain
		Rigidbody rigidbody = (Rigidbody)newTerrain.AddComponent("Rigidbody");
		rigidbody.isKinematic = true;
	}

	void createTerrain()
	{
		createMeshFromCoords();
		drawSurface();
	}

	/// <summary>
	/// Draws a strip of constant thickness 'width' along the top of the ground. Inner vertices
	/// 0..count-1 are the nodes, outer vertices count..2count-1 are offset below them. Needs at
	/// least three nodes.
	/// </summary>
	void drawSurface()
	{
		GameObject surface = new GameObject("Surface");
		surface.transform.parent = gameObject.transform;

		// Moving the strip one unit toward the camera draws it in front of the ground mesh.
		surface.transform.position += new Vector3(0,0,-1);
		
		// add a MeshFilter and a MeshRenderer
		Mesh mesh = new Mesh();
		surface.AddComponent("MeshFilter");
		surface.AddComponent("MeshRenderer");
		
		// decide the width of the surface
		Texture texture = terrainSurfaceMaterial.GetTexture("_MainTex");
		float textureSize = texture.height;
		float width = textureSize * (scaleHeight/pixelHeight);

		int count = terrainNodes.Count;
		int i = 0;

		// generate vertices
		Vector3[] newVertices = new Vector3[count-2];

		// draw the inner border of the surface
		for(i=0; i<count-2; i++)
		{
			Vector3 start = (Vector3) terrainNodes[i];
			Vector3 mid = (Vector3) terrainNodes[i+1];
			Vector3 end = (Vector3) terrainNodes[i+2];
			
			// calculate the outer border of each node by 
			// moving it up for width;

			// normal of the first line
			float normalY1 = (mid.y-start.y)/Mathf.Sqrt((mid.y-start.y)*(mid.y-start.y)+(mid.x-start.x)*(mid.x-start.x));
			float normalX1 = (mid.x-start.x)/Mathf.Sqrt((mid.y-start.y)*(mid.y-start.y)+(mid.x-start.x)*(mid.x-start.x));

			// (normalY, -normalX) is the edge direction turned 90 degrees clockwise. For an edge
			// running to the right this points downward, e.g. a flat edge gives an offset of (0,
			// -width).
			Vector3 outerBorderStart = start + new Vector3(normalY1*width, -normalX1*width, 0);
			Vector3 outerBorderMid = mid + new Vector3(normalY1*width, -normalX1*width, 0);

			// normal of the second line
			float normalY2 = (end.y-mid.y)/Mathf.Sqrt((end.y-mid.y)*(end.y-mid.y)+(end.x-mid.x)*(end.x-mid.x));
			float normalX2 = (end.x-mid.x)/Mathf.Sqrt((end.y-mid.y)*(end.y-mid.y)+(end.x-mid.x)*(end.x-mid.x));

			Vector3 outerBorderMid2 = mid + new Vector3(normalY2*width, -normalX2*width, 0);
			Vector3 outerBorderEnd = end + new Vector3(normalY2*width, -normalX2*width, 0);

			// slope of the first line
			float slope1 = (outerBorderMid.y-outerBorderStart.y)/(outerBorderMid.x-outerBorderStart.x);

			// slope of the second line
			float slope2 = (outerBorderEnd.y-outerBorderMid2.y)/(outerBorderEnd.x-outerBorderMid2.x);

			if(slope1 != slope2)
			{
				// intercept of the first line
				float intercept1 = outerBorderStart.y-outerBorderStart.x*slope1;
			
				// intercept of the second line
				float intercept2 = outerBorderMid2.y-outerBorderMid2.x*slope2;

				// determine the x-coordinate of the intersection of the two lines;
				float x = (intercept2-intercept1)/(slope1-slope2);

				// determine the y-coordinates
				float y = slope1*x+intercept1;

				newVertices[i] = new Vector3(x, y, start.z-1);
			}
			else
			{
				newVertices[i] = outerBorderMid;
			}
		}

		Vector3[] newVertices2 = new Vector3[2*count];
		Vector3 start2 = (Vector3) terrainNodes[0];
		Vector3 end2 = (Vector3) terrainNodes[1];
		
		float normalY = (end2.y-start2.y)/Mathf.Sqrt((end2.y-start2.y)*(end2.y-start2.y)+(end2.x-start2.x)*(end2.x-start2.x));
		float normalX = (end2.x-start2.x)/Mathf.Sqrt((end2.y-start2.y)*(end2.y-start2.y)+(end2.x-start2.x)*(end2.x-start2.x));
		
		newVertices2[0] = start2;
		newVertices2[count] = start2 + new Vector3(normalY*width, -normalX*width, 0);
		
		for(i=1; i<count-1; i++)
		{
			newVertices2[i] = (Vector3) terrainNodes[i];
			newVertices2[i+count] = newVertices[i-1];
		}

		start2 = (Vector3) terrainNodes[count-2];
		end2 = (Vector3) terrainNodes[count-1];
		
		normalY = (end2.y-start2.y)/Mathf.Sqrt((end2.y-start2.y)*(end2.y-start2.y)+(end2.x-start2.x)*(end2.x-start2.x));
		normalX = (end2.x-start2.x)/Mathf.Sqrt((end2.y-start2.y)*(end2.y-start2.y)+(end2.x-start2.x)*(end2.x-start2.x));
		
		newVertices2[count-1] = end2;
		newVertices2[count+count-1] = end2 + new Vector3(normalY*width, -normalX*width, 0);

		// generate uv coordinates
		Vector2[] uvs = new Vector2[2*count];
		// Every inner vertex has v = 0 and every outer vertex v = 1, with u fixed at 0, so the
		// texture's first column is stretched across the strip.
		for(i=0; i<count; i++)
		{
				uvs[i] = new Vector2(0f, 0f);
				uvs[i+count] = new Vector2(0f, 1f);
		}

		// build triangles
		int[] newTriangles = new int[6*count-6];
		for(i=0; i<count-1; i++)
		{
			newTriangles[6*i] = i;
			newTriangles[6*i+1] = i+1;
			newTriangles[6*i+2] = i+count;
			newTriangles[6*i+3] = i+count;
			newTriangles[6*i+4] = i+1;
			newTriangles[6*i+5] = i+count+1;
		}

		mesh.vertices = newVertices2;
		mesh.uv = uvs;
		mesh.triangles = newTriangles;

		mesh.RecalculateNormals();
		
		MeshFilter filter = (MeshFilter)surface.GetComponent("MeshFilter");
		filter.mesh = mesh;

		MeshRenderer renderer = (MeshRenderer)surface.GetComponent("MeshRenderer");
		renderer.material = terrainSurfaceMaterial;
	}

	// Use this for initialization
	void Start ()
	{
		// FindGameObjectsWithTag returns no fixed order, so the nodes are sorted with
		// nodePositionComparer before the meshes connect them in sequence.
		GameObject[] pathNodes = GameObject.FindGameObjectsWithTag("PathNode");
		ArrayList nodes = new ArrayList(pathNodes);

		nodePositionComparer com = new nodePositionComparer();

		nodes.Sort(com);

		Vector3 firstNodePos = ((GameObject)nodes[0]).transform.position;
		// Other code reads this static as the x where the stage starts.
		beginningOfStageX = firstNodePos.x;

		ArrayList nodesPosition = new ArrayList();
		foreach(GameObject node in nodes)
		{
			nodesPosition.Add(node.transform.position);
		}

		terrainNodes = nodesPosition;

		createTerrain();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

}
