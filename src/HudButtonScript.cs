/*
 * When the application pauses after Start has run, this freezes time, stops background scrolling
 * and the vehicle sound, and shows a time-out dialog near the main camera. The dialog is
 * instantiated on the first pause and reused through show() afterwards, and the pause button is
 * hidden and handed to it.
 */
using UnityEngine;

public class HudButtonScript : MonoBehaviour {
	public BGManager bgManager;
	TimeOutDlg timeOutDlg;
	Vector3 firstScale;
	bool isStart;

	void OnApplicationPause(){
		if(isStart){
			pauseGame();
		}
	}

	private void pauseGame(){
		Time.timeScale = 0;
		bgManager.setMoving(false);
		
		if(!GameData.instance.soundOff) SoundManager.getInstance("Game").stopAudio("car_audio_"+(GameData.instance.getVehicleLevel()+1));
		if(null == timeOutDlg){
			GameObject go = (GameObject)Resources.Load("Objects&Prefabs/UI/TimeOutDlg");
			timeOutDlg = ((GameObject)Instantiate(go, new Vector3(0f,0f,-17f), Quaternion.identity)).GetComponent<TimeOutDlg>();
			timeOutDlg.bgManager = bgManager;
			// The prefab's original scale is kept so later rescaling multiplies from it instead of
			// compounding.
			firstScale = timeOutDlg.transform.localScale;
		}else{
			timeOutDlg.show();
		}

		//set timeOutDlg position
		GameObject mainCamObj = GameObject.Find("Main Camera");
		if(mainCamObj){
			Camera currentCam = mainCamObj.GetComponent<Camera>();
			Camera_follow cf = mainCamObj.GetComponent<Camera_follow>();
			if(currentCam){
				timeOutDlg.transform.localPosition = new Vector3(currentCam.transform.localPosition.x, currentCam.transform.localPosition.y+4, timeOutDlg.transform.localPosition.z);
				// The dialog scale follows the zoom: an orthographic size of 24 gives 0.24 of the
				// prefab scale.
				timeOutDlg.transform.localScale = firstScale*currentCam.orthographicSize/100f;
			}
		}

		GameObject pauseBtn = GameObject.Find("pause");
		if(null != pauseBtn){
			timeOutDlg.pauseBtn = pauseBtn;
			pauseBtn.SetActive(false);
		}
	}
	// Use this for initialization

	void Start () {
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
