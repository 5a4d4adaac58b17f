/*
 * Drives the main menu. Awake hides a lock for each cleared level and shows saved GameCash. It
 * also opens the level list or home screen as the MenuWindow key asks, then deletes that key, and
 * schedules the sound-button refresh. Button handlers switch between the menu, level list,
 * objective and quit panels. levelButton_Click chooses a level and levelStartButton_Click loads it
 * asynchronously when it is within reach. Update mirrors load progress and maps Escape to closing
 * whichever panel is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuGUIEvents : MonoBehaviour
{
	public GameObject BMGon, BGMoff,
						SFXon, SFXoff,
						level, soundDialog, menu, env,
						quit, objectiveDialog, levelSliderObj, backButton,
						levelScrollbar, levelScrollRect;
	
	public Slider levelSlider;
	public Sprite[] objectivesBG;
	public Text levelCash;

	AsyncOperation levelLoading;
	/// <summary>
	/// LevelToBeLoaded is a scene index (level number + 1) and stays -1 until a level is picked.
	/// </summary>
	int LevelToBeLoaded = -1, levelsCleared;

	public GameObject [] levelLocks;
	public GameObject startcheck;
	void Awake()
	{
		if (PlayerPrefs.HasKey("LevelsCleared"))
		{
			
			levelsCleared = PlayerPrefs.GetInt("LevelsCleared");
		}
		else
		{

			levelsCleared = 0;

			// level 1 will remain unlocked 
		}

		// Lock i is hidden for each cleared level, so LevelsCleared must not exceed the length of
		// levelLocks.
		for (int i = 0; i < levelsCleared; i++) 
		{
			levelLocks[i].SetActive(false);
		}

		if(PlayerPrefs.HasKey("GameCash"))
		{
			levelCash.text = string.Empty + PlayerPrefs.GetInt("GameCash");
		}
		else
		{
			levelCash.text = "0";
		}

		if(PlayerPrefs.HasKey("MenuWindow"))
		{
			if(PlayerPrefs.GetString("MenuWindow") == "Level")
			{
				playButton_Click();
			}
			else
			{
				backButton_Click();
			}
			PlayerPrefs.DeleteKey("MenuWindow");
		}
		Invoke("SoundButtons", 0.5f);
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
	}

	void Start()
	{
		AdsManager.ShowBanner ();
		PlayerPrefs.SetInt ("myunity", 0);
		if (!wasAd) {
			wasAd = true;
		}
	}
	/// <summary>
	/// Being static, the flag keeps its value across scene loads for the session.
	/// </summary>
	public static bool wasAd = false;
	
	void Update()
	{

		// Scene index at most levelsCleared + 2 means level number at most levelsCleared + 1.
		// Example: with nothing cleared, level 1 (scene 2) can start but level 2 (scene 3) cannot.
		if(LevelToBeLoaded <= levelsCleared + 2)
		{ 
			startcheck.SetActive (true);
		}
		else
		{
			startcheck.SetActive (false);
		}



		if(levelLoading != null)
		{
			if(levelSliderObj.activeSelf)
			{
				levelSlider.value = levelLoading.progress;
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// These flags are captured before any handler runs, so the checks below all see the
			// panels as they were when Escape was pressed.
			bool soundSetting = soundDialog.activeInHierarchy;
			bool levelMenu		= level.activeInHierarchy;
			bool objective		= objectiveDialog.activeInHierarchy;

			// Escape with no sub-panel open toggles the quit panel.
			if(!soundSetting && !levelMenu && !objective)
			{
				quitButton_Click(!quit.activeInHierarchy);
			}

			if (wasAd == false)
			{
				PlayerPrefs.SetInt ("myunity" , 1);
				wasAd = true;
			}


			if(!soundSetting && levelMenu && !objective)
			{
				backButton_Click();
			}

			// With the objective open over the level list, Escape closes only the objective and
			// restores the list controls.
			if(!soundSetting && levelMenu && objective)
			{
				objectiveDialog.SetActive(false);
				UpdateLevelScrollStatus(true);
				backButton.gameObject.SetActive(true);
			}
			if(soundSetting && !levelMenu && !objective)
			{
				soundDialog.SetActive(false);
				backButton_Click();
			}
		}
		
	}
	
	#region BUTTON EVENTS
	public void levelButton_Click(int levelNumber)
	{
		LevelToBeLoaded = levelNumber + 1;
		// objectivesBG is zero-based while level numbers start at 1. The reward shown is 800 + 200
		// × level, so level 3 shows 1400.
		objectiveDialog.GetComponent<Image> ().sprite = objectivesBG [levelNumber - 1];
		objectiveDialog.transform.GetChild (2).GetComponent<Text> ().text = string.Empty + (800 + levelNumber*200);
		objectiveDialog.SetActive (true);
		UpdateLevelScrollStatus (false);
	}

	public void quitYesButton_Click()
	{
		Screen.sleepTimeout = (int)SleepTimeout.SystemSetting;
		Application.Quit ();
	}
	public void quitNoButton_Click()
	{
		PlaySound.BgMusicCheck();
	}
	public void levelStartButton_Click()
	{
		// The same reach rule as the start button in Update, so a locked level cannot be started.
		if(LevelToBeLoaded <= levelsCleared + 2)
		{
			env.SetActive(true);
			levelLoading = Application.LoadLevelAsync(LevelToBeLoaded);
			levelSliderObj.SetActive (true);
		}
	}

	public void playButton_Click()
	{
		AdsManager.ShowHeyzapInterstitial ();

		// Stops the MenuLook drift while the level list is open; backButton_Click and
		// quitButton_Click turn it back on.
		MenuLook.canScroll = false;
		menu.SetActive(false);
		env.SetActive(false);
		level.SetActive(true);
		quit.SetActive(false);
		UpdateLevelScrollStatus(true);
	}
	
	public void backButton_Click()
	{
		MenuLook.canScroll = true;
		menu.SetActive(true);
		env.SetActive(true);
		level.SetActive(false);
		quit.SetActive(false);
		backButton.SetActive(false);
	}
	public void quitButton_Click(bool show)
	{
		MenuLook.canScroll = true;
		if(show)
		{
			PlaySound.PauseBgMusic();
			quit.SetActive(true);
			menu.SetActive(false);
			level.SetActive(false);
		}
		else
		{
			PlaySound.BgMusicCheck();
			quit.SetActive(false);
			menu.SetActive(true);
			level.SetActive(false);
		}
	}
	public void musicSoundButton_Click()
	{
		MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
	}

	public void backgroundSoundButton_Click()
	{
		MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
		PlaySound.BgMusicCheck();
	}

	public void shareButton_Click()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}

	public void moreButton_Click()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	#endregion
	
	void SoundButtons()
	{
		if(MyAudioSettings.background == 1)
		{
			BMGon.SetActive(true);
			BGMoff.SetActive(false);
		}
		else
		{
			BMGon.SetActive(false);
			BGMoff.SetActive(true);
		}

		if(MyAudioSettings.soundEffects == 1)
		{
			SFXon.SetActive(true);
			SFXoff.SetActive(false);
		}
		else
		{
			SFXon.SetActive(false);
			SFXoff.SetActive(true);	
		}
	}

	public void UpdateLevelScrollStatus(bool enable)
	{
		levelScrollbar.SetActive(enable);
		levelScrollRect.SetActive(enable);
		backButton.SetActive(enable);
	}
}
