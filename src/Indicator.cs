using UnityEngine;

/// <summary>
/// Rotates 30 degrees on every 6th frame while shouldRotate is true; speed depends on frame rate.
/// </summary>
public class Indicator : MonoBehaviour
{
	int rotateCount = 0;
	public bool shouldRotate = true;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(shouldRotate && rotateCount >= 5)
		{
			rotateCount = 0;
			gameObject.transform.Rotate(0,0,30);
		}
		
		// Still counts when rotation is off, so rotation resumes right away once shouldRotate is
		// set again.
		rotateCount++;
	}
}
