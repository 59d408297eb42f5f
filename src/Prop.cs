using UnityEngine;

/// <summary>
/// A prop of the track; Rolling rolls it only while activeProp is set.
/// </summary>
public class Prop : MonoBehaviour {
	public bool activeProp;
}
