// Stand-in for 2D Toolkit's tk2dTextMesh: holds its text; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1f, 1f, 1f, 1f);

	/// Would rebuild the mesh; there is none.
	public void Commit() { }
}
