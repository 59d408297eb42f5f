/*
 * Plays lvl1 on a loop as background music from Start, and plays lvl2 once on bgmAudioSource each
 * time playSE is called.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
    public AudioClip lvl1;
    public AudioClip lvl2;
    public AudioSource mainAudioSource;
    public AudioSource bgmAudioSource;


    void Start()
    {
        // Replaces any assigned source with the AudioSource on this object.
        mainAudioSource = gameObject.GetComponent("AudioSource") as AudioSource;

        playBGM(true);
    }

    public void playBGM(bool loop)
    {
        mainAudioSource.loop = loop;
        mainAudioSource.clip = lvl1;
        mainAudioSource.Play();
    }

    public void playSE()
    {
        bgmAudioSource.PlayOneShot(lvl2);
    }
}
