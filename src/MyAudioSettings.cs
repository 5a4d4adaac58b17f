/*
 * Holds the background-music and sound-effect switches as static 1/0 flags. Awake loads them from
 * PlayerPrefs, defaulting to 1. Each toggle flips its flag with 1 - value, saves it and returns
 * the stored value, which PlaySound and the menu then read.
 */
using UnityEngine;

public class MyAudioSettings : MonoBehaviour
{
	public static int background = 1; 
	public static int soundEffects = 1; 
	
	void Awake()
	{
		if(PlayerPrefs.HasKey("SFX"))
		{
			soundEffects = PlayerPrefs.GetInt("SFX");
		}
		else	
		{
			soundEffects = 1;	
		}
		
		if(PlayerPrefs.HasKey("BackgroundSound"))
		{
			background = PlayerPrefs.GetInt("BackgroundSound");
		}
		else
		{
			background = 1;	
		}
	}
	
	public static int ToggleSaveSoundEffectsSettings()
	{
		PlayerPrefs.SetInt("SFX", 1 - soundEffects);
		soundEffects = 1 - soundEffects;
		PlayerPrefs.Save();
		return PlayerPrefs.GetInt("SFX");
	}
	
	public static int ToggleSaveBackgroundSoundSettings()
	{
		PlayerPrefs.SetInt("BackgroundSound", 1 - background);
		background = 1 - background;
		PlayerPrefs.Save();
		return PlayerPrefs.GetInt("BackgroundSound");
	}
}
