using UnityEngine;

public class AudioEffectHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Plays the hit sound when a vehicle collides with this object, unless sound is off.
	/// </summary>
	void OnCollisionEnter(Collision c)
	{
		if(c.collider.tag == "Vehicle" && !GameData.instance.soundOff)
		{
			SoundManager.getInstance("Game").playEffect(SoundManager.Effect.hit1);
		}
	}
}
