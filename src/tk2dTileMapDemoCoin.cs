using UnityEngine;

/// <summary>
/// Manages 2d toolkit coin animations.
/// </summary>
public class tk2dTileMapDemoCoin : MonoBehaviour
{
	public tk2dSpriteAnimator animator;

	/// <summary>
	/// The animator starts disabled. It only runs while the coin is visible to a camera, so
	/// off-screen coins don't animate.
	/// </summary>
	void Awake()
	{
		if (animator == null)
		{
			Debug.LogError("Coin - Assign animator in the inspector before proceeding.");
			enabled = false;
		}
		else
		{
			// initial state
			animator.enabled = false;
		}
	}
	
	//this function is called for an object when it becomes invisible to the camera.
	void OnBecameInvisible()
	{
		if (animator.enabled)
			animator.enabled = false;
	}
	
	//this function is called for an object when it first becomes "visible".
	void OnBecameVisible()
	{
		if (!animator.enabled)
			animator.enabled = true;
	}
	
}
