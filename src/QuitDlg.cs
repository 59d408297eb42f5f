using UnityEngine;

public class QuitDlg : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// Shared flag that is true while this dialog is open; destroyThis clears it.
		InitData.isAlertQuit = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void quitApp()
	{
		Application.Quit();
	}
	
	void destroyThis()
	{
		InitData.isAlertQuit = false;
		Destroy(this.gameObject);
	}
}
