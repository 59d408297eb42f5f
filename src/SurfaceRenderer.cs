/*
 * Draws a line through the given nodes, 16 units wide, with the given material, one vertex per
 * node in list order, each shifted by -1 in z. Each call to init adds a new LineRenderer.
 */
using UnityEngine;
using System.Collections;

public class SurfaceRenderer : MonoBehaviour {
	private LineRenderer line;
	public Material lineMesh;
	// Use this for initialization
	void Start () {
	}
	public void setMaterial(Material m){
		lineMesh = m;
	}
	public void init(System.Collections.ArrayList nodes ,Material m){
		setMaterial(m);
		line = (LineRenderer)this.gameObject.AddComponent("LineRenderer");
		float lightLineWidth = 16f;
		line.SetWidth(lightLineWidth, lightLineWidth);
		line.SetVertexCount(nodes.Count);
		line.material = lineMesh;
		line.renderer.enabled = true;
		int i=0;
		float z = -1;
		// The foreach casts each entry to Vector3 and throws on an entry of any other type.
		foreach(Vector3 node in nodes){
			line.SetPosition(i++, (node+new Vector3(0,0,z)));
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
