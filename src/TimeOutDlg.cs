using UnityEngine;

/// <summary>
/// The pause dialog: resume goes on with the race, back goes to the garage.
/// </summary>
public class TimeOutDlg : MonoBehaviour {
	public BGManager bgManager;
	public GameObject pauseBtn;

	public void show() {
		gameObject.SetActive(true);
	}

	void resume() {
		Time.timeScale = 1;
		bgManager.setMoving(true);
		if (pauseBtn) {
			pauseBtn.SetActive(true);
		}
		if (!GameData.instance.soundOff) {
			SoundManager.getInstance("Game").playAudio("car_audio_" + (GameData.instance.getVehicleLevel() + 1));
		}
		gameObject.SetActive(false);
	}

	void back() {
		Time.timeScale = 1;
		Globe.loadName = "Garage";
		Application.LoadLevel("Loading");
	}
}
