// Drives the example's scenes with the messages, keys and waits a player would send.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor resets the shared statics that
/// another test may have changed: the saved keys, the time scale and the scene table.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// DeleteAll clears only the keys in memory; the file is written only on Save.
		PlayerPrefs.DeleteAll();
		// Frame takes deltaTime from timeScale, so a value left by another test would change how
		// far every frame advances.
		Time.timeScale = 1;
		Scenes.Register();
	}

	/// <summary>
	/// Run(0) still runs one frame, so Start and the first Update have happened before a test
	/// looks.
	/// </summary>
	static void Open(int scene)
	{
		Engine.Load(scene);
		Engine.Run(0);
	}

	/// <summary>
	/// Searches Engine.objects directly, so unlike GameObject.Find it also finds inactive objects,
	/// though not prefabs or destroyed ones; First throws when nothing matches.
	/// </summary>
	static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);
	static T Get<T>(string name) => Obj(name).GetComponent<T>();
	static LevelControl Level => Get<LevelControl>("GameControls");
	static GameScores Scores => Get<GameScores>("GameControls");

	/// <summary>
	/// Engine.Send converts only strings, so the tests pass typed values such as 250f and
	/// GameStatus.Pause; the frame after the message lets Start, Update and timers react.
	/// </summary>
	static void Send(string name, string method, object value = null)
	{
		Obj(name).SendMessage(method, value);
		Engine.Run(0);
	}

	/// <summary>
	/// A press counts in the next frame only and is cleared at that frame's end, so Escape acts for
	/// just one frame.
	/// </summary>
	static void Escape()
	{
		Engine.Press(KeyCode.Escape);
		Engine.Run(0);
	}

	static string Output(Action action)
	{
		var old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		action();
		Console.SetOut(old);
		return text.ToString();
	}

	static string[] Dialog(string name) => Enumerable.Range(0, 3).Select(i => Obj(name).transform.GetChild(0).GetChild(i).GetComponent<Text>().text).ToArray();

	[Fact]
	public void MenuOpensWithSavedProgress()
	{
		PlayerPrefs.SetInt("LevelsCleared", 2);
		PlayerPrefs.SetInt("GameCash", 350);
		PlayerPrefs.SetString("MenuWindow", "Level");
		Open(1);
		Assert.Equal(new[] { false, false, true, true, true }, Get<MenuGUIEvents>("Menu Events").levelLocks.Select(l => l.activeSelf));
		Assert.Equal("350", Get<Text>("Cash").text);
		Assert.True(Obj("Level Panel").activeInHierarchy);
		Assert.False(PlayerPrefs.HasKey("MenuWindow"));
	}

	[Fact]
	public void LevelStartsOnlyUpToOnePastTheLastCleared()
	{
		Open(1);
		Send("Menu Events", "playButton_Click");
		Send("Menu Events", "levelButton_Click", 3);
		Assert.Equal("1400", Get<Text>("Target").text);
		Assert.Equal("objective 3", Get<Image>("Objective").sprite.name);
		// With nothing cleared, level 3 is more than one past the last cleared level, so Start
		// stays hidden and the start click below loads nothing.
		Assert.False(Obj("Start").activeSelf);
		Send("Menu Events", "levelStartButton_Click");
		// 0.1 s is three frames, more than the two in which a load's progress, rising by 0.5 a
		// frame, reaches 1.
		Engine.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Send("Menu Events", "levelButton_Click", 1);
		Send("Menu Events", "levelStartButton_Click");
		Engine.Run(0.1f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MenuNavigation()
	{
		Open(1);
		Escape();
		Assert.True(Obj("Quit Panel").activeSelf);
		Assert.False(PlaySound.bgMusic.isPlaying);
		Escape();
		Assert.False(Obj("Quit Panel").activeSelf);
		Assert.True(Obj("Home Panel").activeSelf);
		Send("Menu Events", "playButton_Click");
		Escape();
		Assert.False(Obj("Level Panel").activeSelf);
		Assert.True(Obj("Home Panel").activeSelf);
		Send("Menu Events", "quitNoButton_Click");
		Assert.True(PlaySound.bgMusic.isPlaying);
		Send("Menu Events", "quitYesButton_Click");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SoundTogglesAreSavedAndLoaded()
	{
		Open(1);
		Assert.Contains("plays button click", Output(() => Send("Sound", "PlayButtonSound")));
		Send("Menu Events", "backgroundSoundButton_Click");
		Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSound"));
		Assert.False(PlaySound.bgMusic.isPlaying);
		Send("Menu Events", "musicSoundButton_Click");
		Assert.DoesNotContain("plays", Output(() => Send("Sound", "PlayButtonSound")));
		// Reopening rebuilds every object, so the toggles can come back only through PlayerPrefs
		// and static fields.
		Open(1);
		Engine.Run(0.6f);
		Assert.Equal((0, 0), (MyAudioSettings.background, MyAudioSettings.soundEffects));
		Assert.True(Obj("Music Off").activeSelf && Obj("Effects Off").activeSelf);
		Assert.False(Obj("Music On").activeSelf || Obj("Effects On").activeSelf);
	}

	[Fact]
	public void LinksOpenTheStore()
	{
		Open(1);
		var text = Output(() =>
		{
			Send("Menu Events", "shareButton_Click");
			Send("Menu Events", "moreButton_Click");
		});
		Assert.Contains("opens https://play.google.com/store/apps/details?id=", text);
		Assert.Contains("opens https://play.google.com/store/apps/developer?id=", text);
	}

	[Fact]
	public void MenuCameraDriftsWithinItsBoundsUntilTheLevelPanel()
	{
		Open(1);
		var camera = Obj("Menu Camera").transform;
		Engine.Run(5);
		Assert.True(camera.localPosition.x < -0.1f);
		// 900 single frames, 30 s of game time, with the bound checked after each one.
		for (int i = 0; i < 900; i++)
		{
			Engine.Run(0);
			Assert.InRange(camera.localPosition.x, -2.05f, 2.05f);
		}
		Send("Menu Events", "playButton_Click");
		float x = camera.localPosition.x;
		Engine.Run(2);
		Assert.Equal(x, camera.localPosition.x);
	}

	[Fact]
	public void TimerCountsDownAndClearsAtTimeOut()
	{
		Open(3);
		Engine.Run(10.5f);
		// 10.5 s of 30 leaves 19.5: the text drops the fraction to 00:19, and the slider holds
		// 19.5 / 30 = 0.65, compared to two places.
		Assert.Equal("00:19", Get<Text>("Time Left").text);
		Assert.Equal(0.65f, Get<Slider>("Timer").value, 2);
		Engine.Run(20);
		Assert.Equal(GameStatus.Clear, Level.gameStatus);
	}

	[Fact]
	public void PauseResumeRestart()
	{
		Open(3);
		Send("GameControls", "GameStatusChange", GameStatus.Pause);
		Assert.True(Obj("Pause Dialog").activeSelf);
		Assert.True(AdsManager.bannerShown);
		string time = Get<Text>("Time Left").text;
		Engine.Run(5);
		Assert.Equal(time, Get<Text>("Time Left").text);
		Send("GameControls", "GameStatusChange", GameStatus.Resume);
		Assert.True(Obj("Play Dialog").activeSelf);
		Assert.Equal(1, Time.timeScale);
		var level = Level;
		Send("GameControls", "GameStatusChange", GameStatus.Restart);
		Engine.Run(0.1f);
		// The reload destroys the old LevelControl, which then tests false, while Level finds the
		// new one in scene 3.
		Assert.False(level);
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Level);
	}

	[Fact]
	public void ClearPaysTheRewardAndFailedDoesNot()
	{
		Open(3);
		Send("Head 1", "ApplyDamage", 250f);
		Send("Head 2", "ApplyDamage", 250f);
		Send("GameControls", "GameStatusChange", GameStatus.Clear);
		Engine.Run(3.2f);
		// Two headshot kills pay 280, the 200 reward plus 80, and record level 2 as cleared.
		Assert.Equal(new[] { "x\t2", "x\t2", "280" }, Dialog("Clear Dialog"));
		Assert.Equal((280, 2), (PlayerPrefs.GetInt("GameCash"), PlayerPrefs.GetInt("LevelsCleared")));

		Open(3);
		Send("Head 1", "ApplyDamage", 250f);
		Send("GameControls", "GameStatusChange", GameStatus.Failed);
		Engine.Run(3.2f);
		// One headshot kill on a failed mission pays 40 and no reward, taking the saved cash from
		// 280 to 320.
		Assert.Equal(new[] { "x\t1", "x\t1", "40" }, Dialog("Failed Dialog"));
		Assert.Equal(320, PlayerPrefs.GetInt("GameCash"));
	}

	[Fact]
	public void MenuButtonOpensTheLevelPanel()
	{
		Open(3);
		Send("GameControls", "MenuButton_Click", true);
		Engine.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Obj("Level Panel").activeSelf);
	}

	[Fact]
	public void HudButtonsFollowTheWeapons()
	{
		Open(3);
		Engine.Run(0.1f);
		Assert.All(new[] { "Switch", "Reload", "Fire" }, b => Assert.True(Get<Button>(b).interactable));
		Get<WeaponBehavior>("Knife").haveWeapon = false;
		// With the knife taken away and the empty hands in slot 0 chosen, the test expects all
		// three buttons off.
		Send("FPS Weapons", "SelectWeapon", 0);
		Engine.Run(1);
		Assert.All(new[] { "Switch", "Reload", "Fire" }, b => Assert.False(Get<Button>(b).interactable));
		var reload = Get<RectTransform>("Reload");
		Send("GameControls", "ReloadBlink");
		// The blink must change the size in at least one of ten frames and leave it back at 80 a
		// second later.
		Assert.Contains(Enumerable.Range(0, 10).Select(i =>
		{
			Engine.Run(0);
			return reload.sizeDelta.x;
		}), x => x != 80);
		Engine.Run(1);
		Assert.Equal(80, reload.sizeDelta.x);
	}

	[Fact]
	public void PlayerDeathFailsTheMissionAtTheAnimationsEnd()
	{
		Open(3);
		Send("Player", "ApplyDamage", 250f);
		Assert.Equal(0, Get<Slider>("Health").value);
		Assert.False(Get<PlayerGUIControls>("GameControls").enabled);
		// Death moves the rig under a new Camera Parent and enables its Animator, whose Ended
		// after 2 s fails the mission, hence the 2.1 s wait.
		Assert.Equal("Camera Parent", Obj("Camera Rig").transform.parent.gameObject.name);
		Assert.True(Get<Animator>("Camera Rig").enabled);
		Engine.Run(2.1f);
		Assert.Equal((true, 0.92f), (Get<MotionBlur>("Main Camera").extraBlur, Get<MotionBlur>("Main Camera").blurAmount));
		Assert.Equal(GameStatus.Failed, Level.gameStatus);
	}

	[Fact]
	public void HeadshotShowsItsTextAndCountsTheKill()
	{
		Open(3);
		Send("Head 1", "ApplyDamage", 250f);
		var text = Obj("Headshot Text");
		// The headshot copy appears 1.5 above the zombie's root and is destroyed within 1.2 s.
		Assert.Equal(Obj("Zombie 1").transform.position.y + 1.5f, text.transform.position.y);
		Engine.Run(1.2f);
		Assert.False(text);
		Assert.Equal((1, 1), (Scores.headshots, Scores.kills));
		Assert.True(Get<CharacterDamage>("Zombie 1").IsDissolving());
	}

	[Fact]
	public void InfiniteHealthRestoresHitPoints()
	{
		Open(2);
		Send("Player", "ApplyDamage", 50f);
		Assert.Equal(50, Get<FPSPlayer>("Player").hitPoints);
		Engine.Run(1);
		Assert.Equal(200, Get<FPSPlayer>("Player").hitPoints);
	}

	[Fact]
	public void ZombieFacesThePlayerWithoutRoll()
	{
		Open(3);
		var zombie = Obj("Zombie 2").transform;
		Assert.Equal(0, zombie.rotation.z);
		// Zombie 2 stands at (3, 0, 12) and the player at the origin, so its forward should be
		// (-3, 0, -12) divided by the square root of 153; a zero z in the rotation means no roll.
		Assert.Equal(-3 / MathF.Sqrt(153), zombie.forward.x, 3);
		Assert.Equal(-12 / MathF.Sqrt(153), zombie.forward.z, 3);
	}

	[Fact]
	public void AutoWalkMovesThePlayerWhileOn()
	{
		Open(2);
		var player = Obj("Player").transform;
		float z = player.position.z;
		Engine.Run(1);
		// walkSpeed is 4, so more than 3 units in one second shows forward input held for nearly
		// all of it.
		Assert.True(player.position.z > z + 3);
		Get<MyFpsWalker>("Walker").walk = false;
		Engine.Run(0);
		z = player.position.z;
		Engine.Run(1);
		Assert.Equal(z, player.position.z);
	}

	[Fact]
	public void LoadingShowsARandomTip()
	{
		Open(1);
		Send("Menu Events", "levelButton_Click", 1);
		Send("Menu Events", "levelStartButton_Click");
		var tips = (string[])typeof(RandomTips).GetField("tips", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<RandomTips>("Tip"));
		Assert.Contains(Get<Text>("Tip").text, tips.Select(t => "Tip : \n" + t));
	}

	// The rules that the jobs rest on.

	[Fact]
	public void TimeTextAt75AndAt0()
	{
		Open(3);
		// 75.5 less one frame is 75.47 s, shown as minutes and whole seconds, 01:15; from 0.1 the
		// frame leaves 0.07, shown as 00:00.
		Level.LevelTime = 75.5f;
		Engine.Run(0);
		Assert.Equal("01:15", Get<Text>("Time Left").text);
		Level.LevelTime = 0.1f;
		Engine.Run(0);
		Assert.Equal("00:00", Get<Text>("Time Left").text);
	}

	[Fact]
	public void StatusChangesIgnoredWhenUnchangedOrLoading()
	{
		Open(3);
		// A change to the status it already has prints nothing.
		Assert.DoesNotContain("GameStatusChanged", Output(() => Level.GameStatusChange(GameStatus.Playing)));
		Level.MenuButton_Click(false);
		Level.GameStatusChange(GameStatus.Pause);
		Assert.False(Obj("Pause Dialog").activeSelf);
		// Once MenuButton_Click has started a load, the pause is ignored and the status stays
		// Objective, one step past Playing, where Start left it.
		Assert.Equal(GameStatus.Objective, Level.gameStatus);
	}

	[Fact]
	public void SecondResultPaysNothingAndProgressNeverFalls()
	{
		PlayerPrefs.SetInt("LevelsCleared", 3);
		Open(3);
		Send("GameControls", "GameStatusChange", GameStatus.Clear);
		Send("GameControls", "GameStatusChange", GameStatus.Failed);
		// With three levels already recorded, clearing level 2 pays its 200 and leaves the record
		// at 3; the Failed after it pays nothing more.
		Assert.Equal((200, 3), (PlayerPrefs.GetInt("GameCash"), PlayerPrefs.GetInt("LevelsCleared")));
	}

	[Fact]
	public void EscapeClosesTheObjectiveDialog()
	{
		Open(1);
		Send("Menu Events", "playButton_Click");
		Send("Menu Events", "levelButton_Click", 1);
		Escape();
		Assert.False(Obj("Objective").activeSelf);
		Assert.True(Obj("Level Panel").activeSelf && Obj("Scroll View").activeSelf && Obj("Back").activeSelf);
	}

	[Fact]
	public void HeadshotIgnoredInSlot1OrOnADissolvingZombie()
	{
		Open(3);
		Send("FPS Weapons", "SelectWeapon", 1);
		Send("Head 1", "ApplyDamage", 250f);
		Assert.Equal(0, Scores.headshots);
		Send("FPS Weapons", "SelectWeapon", 2);
		Send("Head 1", "ApplyDamage", 250f);
		// The second hit lands on a zombie already dissolving, so the count stays at one.
		Send("Head 1", "ApplyDamage", 250f);
		Assert.Equal(1, Scores.headshots);
	}

	[Fact]
	public void EndedAfterClearLeavesItClear()
	{
		Open(3);
		Send("GameControls", "GameStatusChange", GameStatus.Clear);
		// A late Ended from the death animation must not turn a cleared mission into a failed one.
		Send("Camera Rig", "Ended");
		Assert.Equal(GameStatus.Clear, Level.gameStatus);
	}
}
