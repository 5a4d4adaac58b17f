/*
 * Runs one level: a countdown shown on a slider and text, a status state machine that sets time
 * scale, dialogs and ads, an end-of-level score tally saved to PlayerPrefs, and async scene
 * loading. Start forces an initial GameStatusChange, Update advances the timer and declares Clear
 * when it runs out, and other objects call GameStatusChange, ReloadBlink or PlayerIsDead.
 * GameStatusChange sets gameStatus before ChangeDialogStatus and UpdateScoreOnGUI read it. Once
 * levelLoading is set, every later status change is ignored.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems; 
using UnityEngine.UI;

public class LevelControl : MonoBehaviour
{
	public GameObject timerSliderObj;
	Slider timerSlider;
	/// <summary>
	/// Seconds elapsed since LevelStartTime; Update stops advancing it once it reaches LevelTime.
	/// </summary>
	float LevelTimer = 0.0f;
	[HideInInspector]
	public float LevelStartTime = 0.0f;
	Text LevelTimerDisplay;
	public float LevelTime = 120.0f;
	public bool timeLimit = true;
	
	public GameObject levelSliderObj;
	Slider levelSlider;
	AsyncOperation levelLoading;
	
	public GameStatus gameStatus = GameStatus.Playing;
	/// <summary>
	/// Weapon index captured at each accepted status change so SwitchGun can restore it after time
	/// returns to normal.
	/// </summary>
	int weapon;
	
	public GameObject playDialog, pauseDialog, failedDialog, clearDialog, joystick;
	public PlayerWeapons playerWeapons;

	/// <summary>
	/// The play dialog's second-to-last child, whose size pulses after ReloadBlink.
	/// </summary>
	RectTransform reloadRect;
	Vector2 reloadRectSize;
	/// <summary>
	/// Set after the first Clear or Failed tally so GameCash is credited only once per level.
	/// </summary>
	bool doneSavingScores;
	
	public AudioClip missionComplete, missionFail;
	
	public GameObject fadingObject, MissionResponse;

	/// <summary>
	/// Starting at -2 makes Time.time - reloadTexTime at least 2, so no pulse runs until
	/// ReloadBlink is called.
	/// </summary>
	float reloadTexTime = -2;
	
	/// <summary>
	/// True only when more than one weapon in weaponOrder is owned; it drives the weapon-switch
	/// button.
	/// </summary>
	bool canSwitch;
	/// <summary>
	/// This level's number; on Clear it raises LevelsCleared if larger.
	/// </summary>
	public int levelCount = 1;

	void Awake ()
	{
		// The size is cached here, before Update starts writing to it, so the pulse always returns
		// to the original size.
		reloadRect = playDialog.transform.GetChild(playDialog.transform.childCount
- 2).GetComponent<RectTransform>();
		reloadRectSize = reloadRect.sizeDelta;
	}
	
	void Start () 
	{
		AdsManager.HideBanner ();
		levelSlider = levelSliderObj.transform.GetChild(0).GetComponent<Slider> ();
		
		timerSlider = timerSliderObj.GetComponent<Slider> ();
		LevelTimerDisplay = timerSlider.transform.GetChild(0).GetComponent<Text> ();
		LevelStartTime = Time.time;
		weapon = playerWeapons.childNum;
		doneSavingScores = false;
		
		canSwitch = false;

		// gameStatus is shifted one enum step away from the inspector value so the equality guard
		// in GameStatusChange lets the initial status through and its setup runs.
		GameStatus temp = gameStatus;
		gameStatus += 1;
		GameStatusChange(temp);
		// Refreshes the button states every second from the first frame.
		InvokeRepeating("CanSwitchCheck", 0, 1);
	}
	
	void Update () 
	{
		// Re-fetched every frame, so replacing the dialog's children still leaves the pulse on the
		// current second-to-last child.
		reloadRect = playDialog.transform.GetChild(playDialog.transform.childCount
- 2).GetComponent<RectTransform>();

		if(levelLoading != null)
		{
			levelSlider.value = levelLoading.progress;	
		}
		// Time.time is scaled, so Objective (0.01) and Pause barely advance it; this check also
		// skips the display updates while they are active.
		if(Time.timeScale > 0.1f)
		{
			if(LevelTimer < LevelTime)
			{
				LevelTimer = Time.time - LevelStartTime;
				// Example: LevelTime 120 and LevelTimer 30 give a slider value of 0.75 and the
				// text "01:30".
				timerSlider.value = 1 - (LevelTimer/LevelTime);
				LevelTimerDisplay.text = GetTimeString(LevelTime - LevelTimer);
			}
		}
		
		// Reaching the time limit counts as surviving the level, unless it has already failed;
		// later calls return early because the status is already Clear.
		if(LevelTime <= LevelTimer && timeLimit)
		{
			if(gameStatus != GameStatus.Failed)
				GameStatusChange(GameStatus.Clear);
		}
		
		// For one second of scaled time after ReloadBlink, both sides swing by up to ±10 units.
		if(Time.time - reloadTexTime < 1)
		{
			float scale = Mathf.Sin(Time.time * 10) * 10;
			reloadRect.sizeDelta = new Vector2(reloadRectSize.x + scale, reloadRectSize.y + scale);
		}
		else
		{
			reloadRect.sizeDelta = reloadRectSize;
		}
	}

	/// <summary>
	/// The last two play-dialog buttons follow AmmoText.show and the third-to-last follows
	/// canSwitch, so the child order of playDialog matters.
	/// </summary>
	public void CanSwitchCheck()
	{
		int ownedWeapons = 0;
		for (int i = 0; i < playerWeapons.weaponOrder.Length; i++) 
		{
			if(playerWeapons.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon)
			{
				ownedWeapons++;
			}
		}
		if(ownedWeapons > 1)
		{ 
			canSwitch = true;
		}
		else
		{
			canSwitch = false;
		}

		playDialog.transform.GetChild(playDialog.transform.childCount - 1)
.GetComponent<Button>().interactable = AmmoText.show;
		playDialog.transform.GetChild(playDialog.transform.childCount - 2)
.GetComponent<Button>().interactable = AmmoText.show;
		playDialog.transform.GetChild(playDialog.transform.childCount - 3)
.GetComponent<Button>().interactable = canSwitch;
	}
	
	/// <summary>
	/// Example: 75.4 seconds gives minutes 1 and seconds 15, so "01:15"; zero or negative returns
	/// "00:00".
	/// </summary>
	string GetTimeString(float timeLeft)
	{
		if(timeLeft <= 0)
		{
			return "00:00";
		}
		
		float minutes = Mathf.Floor(timeLeft/60.0f);
		float seconds = Mathf.Floor(timeLeft%60.0f);
		
		return string.Empty 
			+ (minutes < 10 ? "0" : string.Empty) + minutes
				+ ":" + (seconds < 10 ? "0" : string.Empty) + seconds ;
	}
	
	/// <summary>
	/// Starts the one-second size pulse that Update applies to reloadRect.
	/// </summary>
	public void ReloadBlink()
	{
		reloadTexTime = Time.time;
	}
	
	public void GameStatusChange(GameStatus gs)
	{
		#region Status Change
		// Repeating the current status, or any change while a scene loads, does nothing, so each
		// status's setup runs once.
		if(gs == gameStatus || levelLoading != null)
			return;

		print("GameStatusChanged to " + gs+" and time scale is " + Time.timeScale);
		weapon = playerWeapons.childNum;

		switch (gs) 
		{
			case GameStatus.Objective:
			
				gameStatus = GameStatus.Objective;
				PlaySound.BgMusicCheck();
				// Scaling fixedDeltaTime with timeScale keeps physics at 50 steps per real second
				// instead of stalling or speeding up.
				Time.timeScale = 0.01f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				ChangeDialogStatus ();

				break;
			case GameStatus.Resume:
			
				gameStatus = GameStatus.Resume;
				PlaySound.BgMusicCheck();
				Time.timeScale = 1f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				// Invoke uses scaled time, so the weapon is reselected one game second after
				// resuming.
				Invoke("SwitchGun", 1f);
				ChangeDialogStatus ();
				
				break;
			case GameStatus.Playing:
				
				gameStatus = GameStatus.Playing;
				PlaySound.BgMusicCheck();
				// Time and weapon are only restored when time had been slowed; a normal-speed
				// transition to Playing just refreshes the dialogs.
				if(Time.timeScale != 1)
				{
					Time.timeScale = 1f;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
					Invoke("SwitchGun", 1f);
				}

				ChangeDialogStatus ();
				
				break;
			case GameStatus.Pause:
			
				AdsManager.ShowHeyzapInterstitial ();
				AdsManager.ShowBanner ();

				print ("jan chor do Sample sahb heyzap is working ");

				gameStatus = GameStatus.Pause;
				PlaySound.PauseBgMusic();
				pauseDialog.SetActive(true);
				// A near-zero scale is used instead of 0; the fixedDeltaTime line below scales
				// with it.
				Time.timeScale = 0.000000000001f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				ChangeDialogStatus ();
				
				break;
			case GameStatus.Restart:
			
				AdsManager.HideBanner ();

				gameStatus = GameStatus.Restart;
				PlaySound.PauseBgMusic();
				// Reloads the current scene; LevelLoader also sets the time scale to 1 if it was
				// below.
				LevelLoader(Application.loadedLevel);
				Time.timeScale = 1f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Invoke("SwitchGun", 1f);
				ChangeDialogStatus ();

				break;
			case GameStatus.Failed:
			
				AdsManager.ShowBanner ();
				AdsManager.ShowAdmobInterstitial();

				gameStatus = GameStatus.Failed;
				PlaySound.PauseBgMusic();
				playDialog.SetActive(false);
				joystick.SetActive(false);
				
				// The response object lives for 3 seconds, and the end dialog appears 0.1 seconds
				// after it is removed.
				Destroy(Instantiate(MissionResponse), 3f);
				Invoke("ChangeDialogStatus", 3.1f);	
				
				break;
			case GameStatus.Clear:

				AdsManager.ShowBanner ();
				AdsManager.ShowAdmobInterstitial();

				gameStatus = GameStatus.Clear;
				PlaySound.PauseBgMusic();
				playDialog.SetActive(false);
				joystick.SetActive(false);

				Destroy(Instantiate(MissionResponse), 3f);
				Invoke("ChangeDialogStatus", 3.1f);
				
				break;
			default:            
				print("Nothing Changed in GameStatus");    
				break;
		}
		#endregion
		// Runs after every accepted change, but only Clear and Failed tally anything.
		UpdateScoreOnGUI();
	}
	
	/// <summary>
	/// Reads kills, headshots and reward from the GameScores on this object, shows them in the end
	/// dialog and adds the bonus to the saved GameCash.
	/// </summary>
	void UpdateScoreOnGUI()
	{
		if(doneSavingScores)
			return;
		
		
		int kills = GetComponent<GameScores>().kills;
		int headshots = GetComponent<GameScores>().headshots;
		int cash = GetComponent<GameScores>().reward;
		
		int cashTotal = 0;
		int cashBonus = 0;

		// With no saved cash the total starts at 0.
		if(PlayerPrefs.HasKey("GameCash"))
		{
			cashTotal = PlayerPrefs.GetInt("GameCash");
		}

		switch (gameStatus) 
		{
		case GameStatus.Clear:
			fadingObject.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 7, false);
			StartCoroutine(playerWeapons.SelectWeapon(0));
			PlaySound.PlayClipAtPoint(missionComplete, Camera.main.transform.position, 1);

			// LevelsCleared only ever rises, so replaying an earlier level keeps the highest level
			// reached.
			if (PlayerPrefs.HasKey("LevelsCleared"))
			{
				if (levelCount > PlayerPrefs.GetInt("LevelsCleared"))
				{
					PlayerPrefs.SetInt("LevelsCleared", levelCount);
					PlayerPrefs.Save();
				}
			}
			else
			{
				PlayerPrefs.SetInt("LevelsCleared", levelCount);
			}
			
			// Example: reward 100, 2 headshots and 5 kills give 100 + 60 + 50 = 210.
			cashBonus = (cash + (headshots * 30) + (kills * 10));
			
			clearDialog.transform.GetChild(0).GetChild(0).
GetComponent<Text>().
text = "x\t" + kills;
			clearDialog.transform.GetChild(0).GetChild(1).
GetComponent<Text>().
text = "x\t" + headshots;
			clearDialog.transform.GetChild(0).GetChild(2).
GetComponent<Text>().
text = string.Empty + cashBonus;
			
			
			// The bonus is added to the running total rather than replacing it.
			PlayerPrefs.SetInt("GameCash", cashBonus + cashTotal);
			PlayerPrefs.Save();
			doneSavingScores = true;
			break;
		case GameStatus.Failed:
			fadingObject.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 7, false);
			StartCoroutine(playerWeapons.SelectWeapon(0));
			PlaySound.PlayClipAtPoint(missionFail, Camera.main.transform.position, 1);
			// A failed level keeps the headshot and kill bonus but not the GameScores reward.
			cashBonus = (headshots * 30) + (kills * 10);
			
			failedDialog.transform.GetChild(0).GetChild(0).
GetComponent<Text>().
text = "x\t" + kills;
			failedDialog.transform.GetChild(0).GetChild(1).
GetComponent<Text>().
text = "x\t" + headshots;
			failedDialog.transform.GetChild(0).GetChild(2).
GetComponent<Text>().
text = string.Empty + cashBonus;
			
			
			PlayerPrefs.SetInt("GameCash", cashBonus + cashTotal);
			PlayerPrefs.Save();
			doneSavingScores = true;
			break;
		default:            
			print("Nothing Changed in Dialog");    
			break;
		}
	}
	
	/// <summary>
	/// Switches to Objective first, which slows time and hides the in-game dialogs. It records
	/// which menu screen to reopen; MenuGUIEvents.Awake reads MenuWindow and then deletes it.
	/// Finally it loads scene 1.
	/// </summary>
	public void MenuButton_Click(bool level)
	{
		GameStatusChange(GameStatus.Objective);
		if(level)
		{
			PlayerPrefs.SetString("MenuWindow", "Level");	
		}
		else
		{
			PlayerPrefs.SetString("MenuWindow", "Home");
		}
		LevelLoader(1);
	}
	
	/// <summary>
	/// Shows the load slider and starts the async load. Setting levelLoading also makes
	/// GameStatusChange ignore all later changes.
	/// </summary>
	void LevelLoader(int levelIndex)
	{
		levelSliderObj.SetActive (true);
		levelLoading = Application.LoadLevelAsync (levelIndex);
		if(Time.timeScale < 1)
		{
			Time.timeScale = 1;
		}
		// When leaving for another scene, the hangar object is destroyed at once, looked up first
		// by tag and then by name.
		if(Application.loadedLevel != levelIndex)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("FPS Hangar"); 
			if(obj == null)
			{
				print("was null");
				obj = GameObject.Find("Hangar_Full New");
			}
			DestroyImmediate(obj);
		}
	}

	/// <summary>
	/// Zeroes and disables the health GUI, then re-parents the camera rig and turns on its Animator
	/// and the motion blur on its first child.
	/// </summary>
	void PlayerIsDead()
	{
		print("Player Is Dead");
		GetComponent<PlayerGUIControls>().health.value = 0;
		GetComponent<PlayerGUIControls>().enabled = false;
		
		GameObject cameraRig = Camera.main.transform.parent.gameObject;
		GameObject cameraParent = new GameObject("Camera Parent");
		// Order matters: detach the rig, create the new parent at the rig's pose, put the parent
		// where the rig sat, then reattach the rig, so its world pose does not jump.
		cameraRig.transform.parent = null;
		cameraParent.transform.position = cameraRig.transform.position;
		cameraParent.transform.rotation = cameraRig.transform.rotation;
		cameraParent.transform.parent = cameraRig.transform.parent;
		cameraRig.transform.parent = cameraParent.transform;
		cameraRig.GetComponent<Animator>().enabled = true;
		cameraRig.transform.GetChild(0).gameObject.GetComponent<MotionBlur>().enabled = true;

		
	}

	/// <summary>
	/// Only Playing, Objective and Resume hide the banner; the other statuses leave it as it is.
	/// </summary>
	void UpdateAdsStatus()
	{
		switch (gameStatus) {

		case GameStatus.Playing:
		case GameStatus.Objective:
		case GameStatus.Resume:

			AdsManager.HideBanner ();

			break;
		case GameStatus.Clear:
			break;
		case GameStatus.Failed:
			break;
		case GameStatus.Pause:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Shows exactly the panel that matches gameStatus. For Clear and Failed it is invoked 3.1
	/// seconds after the status change.
	/// </summary>
	void ChangeDialogStatus()
	{
		switch (gameStatus) 
		{
			case GameStatus.Playing:   
				print("next");
				playDialog.SetActive(true);
				joystick.SetActive(true);
				pauseDialog.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				break;
			case GameStatus.Objective:
				clearDialog.SetActive(false);
				playDialog.SetActive(false);
				joystick.SetActive(false);
				pauseDialog.SetActive(false);
				failedDialog.SetActive(false);
				break;
			case GameStatus.Pause:
				pauseDialog.SetActive(true);
				joystick.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				playDialog.SetActive(false);
				break;
			case GameStatus.Resume:
				playDialog.SetActive(true);
				joystick.SetActive(true);
				pauseDialog.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				break;
			case GameStatus.Restart:
				pauseDialog.SetActive(false);
				joystick.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				playDialog.SetActive(false);
				break;
			case GameStatus.Clear:
				clearDialog.SetActive(true);
				joystick.SetActive(false);
				pauseDialog.SetActive(false);
				failedDialog.SetActive(false);
				playDialog.SetActive(false);
				break;
			case GameStatus.Failed:
				failedDialog.SetActive(true);
				joystick.SetActive(false);
				pauseDialog.SetActive(false);
				clearDialog.SetActive(false);
				playDialog.SetActive(false);
				break;
			default:            
				print("Nothing Changed in Dialog");    
				break;
		}	
		UpdateAdsStatus ();
	}
	
	/// <summary>
	/// Skipped when the weapon captured at the last status change is already held or is index 0.
	/// </summary>
	void SwitchGun()
	{
		if(playerWeapons.childNum == weapon || weapon == 0)
			return;
		StartCoroutine(playerWeapons.SelectWeapon(weapon));
	}
}
