/*
 * Draws one 16-unit-wide line between two points, one unit nearer on z, and re-applies its end
 * positions every frame; addLineRenderer must run before the first Update.
 */
using UnityEngine;

public class TerrainSegment : MonoBehaviour
{
	private LineRenderer line;
	private Vector3 st;
	private Vector3 ed;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void addLineRenderer(Vector3 start, Vector3 end, Material lineMesh)
	{
		 st = end + new Vector3(0,0,-1);
		 ed = start + new Vector3(0,0,-1);

		line = (LineRenderer)gameObject.AddComponent("LineRenderer");
		float thickness = 16f;
		line.SetWidth(thickness, thickness);
		line.SetVertexCount(2);

		line.material = lineMesh;

		line.renderer.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		line.SetPosition(0, st);
		line.SetPosition(1, ed);
	}
}
