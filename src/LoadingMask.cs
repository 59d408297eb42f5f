/*
 * Shows or hides a mask by placing it 5 units ahead of or behind the main camera on z. The first
 * instance to start becomes the shared one.
 */
using UnityEngine;

public class LoadingMask : MonoBehaviour
{

	public static LoadingMask instance;

	void Start ()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	
	public void show()
	{
		instance.transform.position = Camera.main.transform.position+new Vector3(0,0,5);
	}

	public void hide()
	{
		instance.transform.position = Camera.main.transform.position+new Vector3(0,0,-5);
	}

	void Update ()
	{
	
	}
}
