/*
 * Plays and stops sounds by finding scene objects whose names match enum values, with one cached
 * manager per scene kind. Music and effects must already exist under those names. Looped audio is
 * instantiated from resources on first use and then found by Unity's "(Clone)" name. currentAudio
 * only records the last source touched.
 */
using UnityEngine;

public class SoundManager :MonoBehaviour{

	public enum Audio {car_audio_1,car_audio_2,car_audio_3,car_audio_4,car_audio_5,car_audio_6,car_audio_7,car_audio_8,car_audio_9,car_audio_10};

	public enum Effect{ hit1, pickup_item, coin, explo_Rock1}

	public enum Music {race_car_in_game,menu_in_game}

	private AudioSource currentAudio;

	private AudioSource curBgMusic;

	private static SoundManager _garageInstance = null;
	private static SoundManager _gameInstance = null;
	/// <summary>
	/// "Garage" and "Game" each create their own manager from a prefab once; any other name returns
	/// the garage one, which is null if none was made yet.
	/// </summary>
	public static SoundManager getInstance(string name)
	{
		if("Garage" == name)
		{
		if(!_garageInstance)
		{
			GameObject soundManager = (GameObject)Resources.Load("Audio/GarageSoundManager");
			GameObject temp = (GameObject)GameObject.Instantiate(soundManager);
			_garageInstance = temp.GetComponent<SoundManager>();
		}
		return _garageInstance;
	
		}

		if("Game" == name)
		{
		if(!_gameInstance)
		{
			GameObject soundManager = (GameObject)Resources.Load("Audio/GameSoundManager");
			GameObject temp = (GameObject)GameObject.Instantiate(soundManager);
			_gameInstance = temp.GetComponent<SoundManager>();
		}
		return _gameInstance;
			
		}
		
		return _garageInstance;
	}

	public void Start()
	{
	}

	public void playMusic(Music musicType)
	{
		playMusic(musicType.ToString());
	}

	public void playMusic(string musicName)
	{
		GameObject temp = GameObject.Find(musicName);
		
		if(null == temp)
		{
			return ;
		}

		currentAudio = temp.GetComponent<AudioSource>();
		currentAudio.mute = false;
		// Fades volume to 0.25 over 1.5 seconds without calling Play, relying on the source
		// already running.
		iTween.AudioTo(currentAudio.gameObject,iTween.Hash("volume",0.25,"time",1.5));
	}
	
	public void playAudio(Audio audioType)
	{
		playAudio(audioType.ToString());
	}

	public void playAudio(string audioName)
	{
		// Instantiate names copies with a "(Clone)" suffix, so after the first call the existing
		// copy is reused rather than spawning another.
		GameObject temp = GameObject.Find(audioName+"(Clone)");
		if(null == temp)
		{
			GameObject audioPre = (GameObject)Resources.Load("Audio/"+audioName);
			temp = (GameObject)GameObject.Instantiate(audioPre);
		}

		currentAudio = temp.GetComponent<AudioSource>();
		currentAudio.mute = false;
	}

	public void playEffect(Effect effectType)
	{
		playEffect(effectType.ToString());
	}
	public void playEffect(string effectName)
	{

		// Effects are skipped entirely while sound is off.
		if(!GameData.instance.soundOff)
		{
		GameObject temp = GameObject.Find(effectName);
		
		if(null == temp)
		{
			return ;
		}
		currentAudio = temp.GetComponent<AudioSource>();
		currentAudio.mute = false;
		currentAudio.Play();

		}
	}

	public void stopMusic(Music musicType)
	{
		stopMusic(musicType.ToString());
	}

	public void stopMusic(string musicName)
	{
		GameObject temp = GameObject.Find(musicName);
	
		
		if(null == temp)
		{
			return ;
		}
		
		currentAudio = temp.GetComponent<AudioSource>();

		// Fades to silence over 0.5 seconds but leaves the source unmuted, so playMusic can fade
		// it back up.
		iTween.AudioTo(currentAudio.gameObject,iTween.Hash("volume",0,"time",0.5));
	


	}

	public void stopAudio(Audio audioType)
	{
		stopAudio(audioType.ToString());
	}

	public void stopAudio(string audioName)
	{
		GameObject temp = GameObject.Find(audioName+"(Clone)");
		if(null == temp)
		{
			return ;
		}

		currentAudio = temp.GetComponent<AudioSource>();
		
		currentAudio.mute = true;
	}
}
