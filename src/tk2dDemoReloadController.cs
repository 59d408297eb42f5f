using UnityEngine;

/// <summary>
/// Reload button
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
	/// <summary>
	/// Reloads the current scene/level
	/// </summary>
	void Reload()
	{
		// Reloads the current level by its index, which resets all scene state.
		Application.LoadLevel(Application.loadedLevel);
	}
}
