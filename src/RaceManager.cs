/*
 * Sets up a race in Start. It begins Everyplay recording and finds the left and right rotate touch
 * areas under the GUI camera. It then instantiates the vehicle for the current level and wires it
 * to the camera, background, progress display, fuel gauge, expressions manager and jump button.
 * The order matters: instantiateVehicle assigns currentVehicle, which setCameraTarget and
 * setExpressionsTarget read, and it hands rotateLeft and rotateRight to the Engine, so those must
 * be found first.
 */
using UnityEngine;
using System.Collections;

public class RaceManager : MonoBehaviour {
	public ShowResult result;
	public GameObject hudElements;
	public HUDTouch rotateLeft;
	public HUDTouch rotateRight;
	public tk2dButton jumpButton;
	public GameObject vehicle_l1;
	public BGManager bgmanager;
	private GameObject currentVehicle;
	public ProgressDisplay pd;
	public FuelAmount fa;
	// Use this for initialization
	void Start () {
		Everyplay.SharedInstance.StartRecording();
		GameObject guiCameraObject = GameObject.Find("GUI Camera");
		if(null != guiCameraObject){
			// rotateLeft and rotateRight are replaced only when the children are found; otherwise
			// they keep their inspector values.
			Transform buttons = guiCameraObject.transform.FindChild("Buttons");
			if(null != buttons){
				Transform leftButton = buttons.FindChild("left");
				if(null != leftButton){
					rotateLeft = leftButton.GetComponent<HUDTouch>();
				}
				Transform rightButton = buttons.FindChild("right");
				if(null != rightButton){
					rotateRight = rightButton.GetComponent<HUDTouch>();
				}
			}else{
				Debug.Log("buttons not found");
			}
		}else{
			Debug.Log("camera not found");
		}
		Application.targetFrameRate = 30;
		getRaceInfo();
		startRace();

		//guide for tap to start the game
		if(GameData.instance.isNeedGuide(9)){
			GuideManager.getInstance().completeGuide(9);
		}
	}
	
	void getRaceInfo(){
	}
	
	void startRace(){
		instantiateVehicle();
		setCameraTarget();
		setExpressionsTarget();
	}

	void setCameraTarget(){
		GameObject cameraObject = GameObject.Find("Main Camera");
		if(cameraObject != null){
			Camera_follow cf = (Camera_follow)cameraObject.GetComponent("Camera_follow");
			cf.bodyTransform = currentVehicle.transform;
		}
		bgmanager.vehicle = currentVehicle;
		

		pd.vehicle = currentVehicle;
		// This must follow the assignment above, since calcRaceLength reads the vehicle's current
		// position as the race start.
		pd.calcRaceLength();
	}

	void setExpressionsTarget(){
		GameObject expressionsManagerObj = GameObject.Find("ExpressionsManager");
		if(null != expressionsManagerObj){
			ExpressionsManager em = (ExpressionsManager)expressionsManagerObj.GetComponent("ExpressionsManager");
			em.carTransform = currentVehicle.transform;
		}
	}
	void instantiateVehicle(){
		// The vehicle level is zero-based: level 0 loads vehicle_l1 and plays car_audio_1.
		GameObject go = (GameObject)Resources.Load("Objects&Prefabs/Vehicles/vehicle_l"+(GameData.instance.getVehicleLevel()+1));
		if(!GameData.instance.soundOff) {
			SoundManager.getInstance("Game").playMusic(SoundManager.Music.race_car_in_game);
			SoundManager.getInstance("Game").playAudio("car_audio_"+(GameData.instance.getVehicleLevel()+1));
		}
		// This spawn x also becomes the race start used by the progress display.
		currentVehicle = (GameObject)Instantiate(go, new Vector3(0f, -12.5f, 0f), Quaternion.identity);
		Engine e = (Engine)currentVehicle.GetComponent("Engine");
		fa.e =  e;
		e.rotateLeft = rotateLeft;
		e.rotateRight = rotateRight;
		e.hudElements = hudElements;
		jumpButton.targetObject = e.gameObject;
		Hashtable upgradedAttributes = GameData.instance.getCurrentVehicle();
		if(upgradedAttributes!=null){
			// Every key must be present and hold an integer string; a missing key or a non-numeric
			// value throws here.
			e.setUpgradedAttributes(int.Parse(upgradedAttributes["engine"].ToString()), int.Parse(upgradedAttributes["suspension"].ToString()),
			                        int.Parse(upgradedAttributes["wheel"].ToString()), int.Parse(upgradedAttributes["bumper"].ToString()),
			                        int.Parse(upgradedAttributes["oiltank"].ToString()));
			// The stored png indices are zero-based and are passed on one-based.
			e.showUpgrades(GameData.instance.getVehicleLevel()+1, (int.Parse(upgradedAttributes["wheel_png"].ToString())+1), 
			               (int.Parse(upgradedAttributes["bumper_png"].ToString())+1));
		}
		// initVehicle runs last, after the attributes and upgrade visuals have been applied.
		e.initVehicle();
	}
	// Update is called once per frame
	void Update () {
	}
}
