/*
 * Runs one-time startup on the first Awake: save system, game data, local definition loading and
 * billing. Each frame, it opens a quit dialog when Escape is pressed.
 */
using UnityEngine;

public class InitData : MonoBehaviour {

    static bool done = false;
    public static bool isAlertQuit = false;
	
	void Start () {

		
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape) && !isAlertQuit)
        {
            GameObject obj = Resources.Load("Objects&Prefabs/UI/QuitDlg") as GameObject;
            GameObject quitDlg = Instantiate(obj) as GameObject;
            if (Application.loadedLevelName != "Main")
            {
                quitDlg.transform.position += new Vector3(0, 0, -12);
            }
        }
	}
	
	
	void Awake()
	{
		// done is static, so later instances in other scenes skip all of this setup.
		if(!done)
		{
			SaveGame.init();
			
			
			GameData.instance.initDummyData();
			
			GameData.instance.loadDataFromFile();
			StartUpManager.instance.startUpLoadLocal();
			
			string base64EncodePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init(base64EncodePublicKey);
			
			done = true;
		}
		
	}
}
