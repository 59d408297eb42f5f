/*
 * Draws editor gizmo lines through every object tagged PathNode in ascending world x order, so the
 * path shows in the scene view. nodePositionComparer supplies that order by comparing the x
 * positions of two GameObjects.
 */
using UnityEngine;
using System.Collections;
using System;


public class NodeMonitor : MonoBehaviour {
	Color sideColor = new Color(1f, 0.1f, 0.1f, 1f);
	void OnDrawGizmos(){
		Gizmos.color = sideColor;
		rebuildVisiblePath();
	}

	private void rebuildVisiblePath(){
		//make connections on every node
		GameObject[] nodes = GameObject.FindGameObjectsWithTag("PathNode");
		
		System.Collections.ArrayList result = new System.Collections.ArrayList(nodes);
		
		nodePositionComparer npc = new nodePositionComparer();
		
		result.Sort(npc);
		
		int nodeslength = result.Count;
		
		// Zero or one node draws nothing, and n nodes give n-1 segments.
		for(int i=0;i<nodeslength-1;i++){
			drawLineBetweenNodes((GameObject)result[i], (GameObject)result[i+1]);
		}
	}
	
	
	private void drawLineBetweenNodes(GameObject nodeA, GameObject nodeB){
		Gizmos.DrawLine(nodeA.transform.position, nodeB.transform.position);
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
public class nodePositionComparer: System.Collections.IComparer
{
	public int Compare(object x, object y)
	{
		Vector3 vecX = ((GameObject)x).transform.position;
		return vecX.x.CompareTo(((GameObject)y).transform.position.x);
	}
}
