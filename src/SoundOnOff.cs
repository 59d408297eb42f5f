/*
 * Toggles the saved sound setting between two buttons, starting or stopping the garage menu music
 * to match.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {

	public GameObject onBtn;
	public GameObject offBtn;
	// Use this for initialization
	void Start () {
		if(GameData.instance.soundOff)
		{
			offBtn.SetActive(true);
			onBtn.SetActive(false);
		}

		else
		{
			offBtn.SetActive(false);
			onBtn.SetActive(true);
			SoundManager.getInstance("Garage").playMusic(SoundManager.Music.menu_in_game);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Pressing the shown "on" button saves true and fades the music out, the reverse of
	/// clickOffBtn.
	/// </summary>
	void clickOnBtn()
	{
		onBtn.SetActive(false);
		offBtn.SetActive(true);
		GameData.instance.saveSoundOnOff(true);
		SoundManager.getInstance("Garage").stopMusic(SoundManager.Music.menu_in_game);
	}
	
	void clickOffBtn()
	{
		offBtn.SetActive(false);
		onBtn.SetActive(true);
		GameData.instance.saveSoundOnOff(false);
		SoundManager.getInstance("Garage").playMusic(SoundManager.Music.menu_in_game);
	}
}
