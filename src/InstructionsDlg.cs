using UnityEngine;

public class InstructionsDlg : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Any release of the primary button or touch, anywhere on screen, closes the dialog.
		if(Input.GetMouseButtonUp(0))
		{
			Destroy(gameObject);
		}
	}
}
