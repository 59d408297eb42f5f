/*
 * Starts menu music on the title screen unless sound is off. When start is pressed, it routes
 * through the Loading scene: saved players go to the garage, while everyone else logs an analytics
 * event and goes to the animation scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScreenFunctions : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{				
		if (!GameData.instance.soundOff) {
			SoundManager.getInstance("Garage").playMusic(SoundManager.Music.menu_in_game);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void startButtonPressed()
	{
		string isnew = SaveGame.GetString("isNewPlayer");  
		// Any saved value other than exactly "no" takes the new-player branch.
		if ("no" == isnew) 
		{ 
			// The target scene is stored in Globe.loadName before the Loading scene is opened.
			Globe.loadName = "Garage";
			Application.LoadLevel("Loading");
		}else{
			Dictionary<string, string> flurryParams = new Dictionary<string, string>();
			flurryParams["type"] = "click start";
			FlurryAgent.Instance.logEvent("fue", flurryParams);
			
			Globe.loadName = "Animation";
			Application.LoadLevel("Loading");
		}
	}
}
