/*
 * Gates audio on the settings: static helpers play effects only when MyAudioSettings.soundEffects
 * is 1. BgMusicCheck plays or pauses the static bgMusic source according to the background flag.
 * Start stores this object's audio source as bgMusic, so the most recently started PlaySound owns
 * background music for all callers.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public static AudioSource bgMusic;

	public AudioClip buttonClickSound;
	// Use this for initialization
	void Start () 
	{
		bgMusic = gameObject.audio;
		BgMusicCheck();
	}
	public static void PlayEffect(AudioSource audioSrc, AudioClip clip, float volume = 1)
	{
		if(MyAudioSettings.soundEffects == 1)
		{
			audioSrc.PlayOneShot(clip, volume);	
		}
	}
	
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
	{
		if(MyAudioSettings.soundEffects == 1)
		{
			AudioSource.PlayClipAtPoint(clip, position, volume);
		}
	}
	
	public static void BgMusicCheck()
	{
		if(MyAudioSettings.background == 1)
		{
			if(bgMusic)
			{
				bgMusic.Play();
			}
		}
		else
		{
			bgMusic.Pause();	
		}
	}

	public static void PauseBgMusic()
	{
		bgMusic.Pause ();
	}
	
	public void PlayButtonSound()
	{
		if(MyAudioSettings.soundEffects == 1)
		{
			AudioSource.PlayClipAtPoint(buttonClickSound, transform.position
, MyAudioSettings.soundEffects);
		}
	}
}
