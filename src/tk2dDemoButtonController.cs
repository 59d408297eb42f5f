using UnityEngine;

/// <summary>
/// Implements 3d box rotation, spinning each of it's sides
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour 
{
	// speed
	float spinSpeed;
	
	// implements the rotation
	void Update () 
	{
		// spinSpeed is in degrees per second around the up axis. At 4 degrees per second, a full
		// turn takes 90 seconds.
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	// spin the button left
	private void SpinLeft()
	{
		spinSpeed = 4;
	}
	// spin the button right
	private void SpinRight()
	{
		spinSpeed = -4;
	}
	// stop spinning the button
	private void StopSpinning()
	{
		spinSpeed = 0;
	}
}
