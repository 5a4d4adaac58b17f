// The engine's part: the main menu (scene 1) and levels 1 to 5 (scenes 2 to 6), each built in code as
// the smallest object tree that the scripts look up. Clips and sprites are named blanks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for each scene. Register puts them in Engine.scenes. Engine.Load calls one after
/// destroying the old objects, and it wakes the active roots only after the builder returns, so
/// every field set below is in place before any Awake or OnEnable runs.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.scenes[1] = Menu;
		for (int level = 1; level <= 5; level++)
		{
			// A for loop has one variable for all its passes. A lambda capturing level directly
			// would see 6 after the loop, and every level scene would build Level(6). The copy
			// gives each lambda its own count.
			int count = level;
			Engine.scenes[level + 1] = () => Level(count);
		}
	}

	// Makes an object with its components under a parent.
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		// The GameObject constructor adds a Transform first, then each listed component, and
		// registers the object in Engine.objects, so it belongs to the scene until Prefab or a
		// destroy takes it out.
		var go = new GameObject(name, components);
		// The parent setter keeps the world pose, so a child attached under a parent that has
		// already moved would get the opposite local offset. For that reason the builders below
		// move an object only after its children are attached.
		go.transform.parent = parent?.transform;
		return go;
	}

	static GameObject Hidden(string name, GameObject parent, params Type[] components)
	{
		var go = Make(name, parent, components);
		// Load wakes only active roots and Wake skips inactive children, so objects made here get
		// Awake and OnEnable only when SetActive(true) first makes them active in the hierarchy.
		go.SetActive(false);
		return go;
	}

	static GameObject Loading(GameObject parent)
	{
		var loading = Hidden("Loading", parent);
		Make("Slider", loading, typeof(Slider));
		Make("Tip", loading, typeof(Text), typeof(RandomTips));
		return loading;
	}

	static void Sound()
	{
		Make("Audio Settings", null, typeof(MyAudioSettings));
		// The click clip is only a name; AudioSource prints "plays" and that name, which
		// SoundTogglesAreSavedAndLoaded looks for.
		Make("Sound", null, typeof(AudioSource), typeof(PlaySound)).GetComponent<PlaySound>().buttonClickSound = new AudioClip { name = "button click" };
	}

	static void Menu()
	{
		Sound();
		var look = Make("Menu Camera", null, typeof(Camera), typeof(MenuLook)).GetComponent<MenuLook>();
		look.minimumX = -2;
		look.maximumX = 2;
		var canvas = Make("Canvas", null);
		var m = Make("Menu Events", null, typeof(MenuGUIEvents)).GetComponent<MenuGUIEvents>();
		m.env = Make("Environment", null);
		m.menu = Make("Home Panel", canvas);
		m.BMGon = Make("Music On", m.menu, typeof(Button));
		m.BGMoff = Make("Music Off", m.menu, typeof(Button));
		m.SFXon = Make("Effects On", m.menu, typeof(Button));
		m.SFXoff = Make("Effects Off", m.menu, typeof(Button));
		m.level = Hidden("Level Panel", canvas);
		m.levelScrollbar = Make("Scrollbar", m.level);
		m.levelScrollRect = Make("Scroll View", m.level);
		// Range(2, 5) gives Lock 2 to Lock 6, five locks in that order; with two levels cleared,
		// the menu test expects the first two off and the rest on.
		m.levelLocks = Enumerable.Range(2, 5).Select(i => Make("Lock " + i, m.levelScrollRect)).ToArray();
		m.objectiveDialog = Hidden("Objective", m.level, typeof(Image));
		Make("Title", m.objectiveDialog, typeof(Text)).GetComponent<Text>().text = "Objective";
		Make("Close", m.objectiveDialog, typeof(Button));
		Make("Target", m.objectiveDialog, typeof(Text));
		m.startcheck = Make("Start", m.objectiveDialog, typeof(Button));
		m.objectivesBG = Enumerable.Range(1, 5).Select(i => new Sprite { name = "objective " + i }).ToArray();
		m.backButton = Hidden("Back", canvas, typeof(Button));
		m.quit = Hidden("Quit Panel", canvas);
		m.soundDialog = Hidden("Sound Panel", canvas);
		m.levelSliderObj = Loading(canvas);
		m.levelSlider = m.levelSliderObj.transform.GetChild(0).GetComponent<Slider>();
		m.levelCash = Make("Cash", canvas, typeof(Text)).GetComponent<Text>();
	}

	static void Level(int count)
	{
		Sound();
		Make("Hangar", null).tag = "FPS Hangar";

		var player = Make("Player", null, typeof(FPSPlayer), typeof(FPSRigidBodyWalker));
		player.tag = "Player";
		var rig = Make("Camera Rig", player, typeof(Animator), typeof(PlayerDeathAnimation));
		var animator = rig.GetComponent<Animator>();
		// Left off until death enables it. The Animator then counts game time from OnEnable and,
		// once 2 seconds have passed, sends Ended to every component on the rig, a single time.
		animator.enabled = false;
		animator.clipLength = 2;
		animator.clipEndEvent = "Ended";
		var camera = Make("Main Camera", rig, typeof(Camera), typeof(MotionBlur));
		camera.tag = "MainCamera";
		camera.GetComponent<MotionBlur>().enabled = false;
		Make("Target Camera", camera).tag = "TargetCamera";

		var weapons = Make("FPS Weapons", null, typeof(PlayerWeapons)).GetComponent<PlayerWeapons>();
		weapons.weaponOrder = new[] { "Hands", "Knife", "Rifle", "Sniper" }.Select(w => Make(w, weapons.gameObject, typeof(WeaponBehavior))).ToArray();
		weapons.weaponOrder[1].GetComponent<WeaponBehavior>().haveWeapon = true;
		weapons.weaponOrder[2].GetComponent<WeaponBehavior>().haveWeapon = true;
		// PlayerWeapons.Start selects this slot, the rifle, so only it is active and AmmoText.show
		// starts true.
		weapons.childNum = 2;

		for (int i = 1; i <= 2; i++)
		{
			var zombie = Make("Zombie " + i, null, typeof(CharacterDamage), typeof(LookAtTarget));
			zombie.GetComponent<LookAtTarget>().target = player.transform;
			var bone = zombie;
			foreach (var part in new[] { "Hips", "Spine", "Chest", "Neck", "Skull" })
				bone = Make(part, bone);
			var head = Make("Head " + i, bone, typeof(HeadShot)).GetComponent<HeadShot>();
			// Prefab takes the text out of Engine.objects, so Find and show skip it until
			// Instantiate makes a copy; each zombie's head holds its own original.
			head.headshotTex = Engine.Prefab(Make("Headshot Text", null, typeof(Text)));
			head.headshotTex.GetComponent<Text>().text = "HEADSHOT";
			head.headshotSound = new AudioClip { name = "headshot" };
			// Set after the bones are attached so they move with it: zombie 1 stands at (0, 0, 11)
			// and zombie 2 at (3, 0, 12), while the player stays at the origin.
			zombie.transform.position = new Vector3(3 * i - 3, 0, 10 + i);
		}

		if (count == 1)
		{
			var walker = Make("Walker", player, typeof(MyFpsWalker), typeof(InfiniteHealth)).GetComponent<MyFpsWalker>();
			walker.Cam = camera.transform;
			walker.target = GameObject.Find("Zombie 1").transform;
		}

		var canvas = Make("Canvas", null);
		var timer = Make("Timer", canvas, typeof(Slider));
		Make("Time Left", timer, typeof(Text));
		var play = Make("Play Dialog", canvas);
		var health = Make("Health", play, typeof(Slider)).GetComponent<Slider>();
		Make("Switch", play, typeof(Button));
		// Listing RectTransform makes it the object's transform in place of the plain one; 80 is
		// the size the reload blink test expects it to return to.
		Make("Reload", play, typeof(RectTransform), typeof(Button)).GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
		Make("Fire", play, typeof(Button));

		var controls = Make("GameControls", null, typeof(LevelControl), typeof(GameScores), typeof(PlayerGUIControls));
		controls.tag = "GameControls";
		controls.GetComponent<GameScores>().reward = 100 * count;
		controls.GetComponent<PlayerGUIControls>().health = health;
		controls.GetComponent<PlayerGUIControls>().player = player.GetComponent<FPSPlayer>();
		var level = controls.GetComponent<LevelControl>();
		level.levelCount = count;
		level.LevelTime = 30;
		level.timerSliderObj = timer;
		level.levelSliderObj = Loading(canvas);
		level.playDialog = play;
		level.pauseDialog = Hidden("Pause Dialog", canvas);
		level.clearDialog = Result("Clear Dialog", canvas);
		level.failedDialog = Result("Failed Dialog", canvas);
		level.joystick = Make("Joystick", canvas);
		level.fadingObject = Make("Fade", canvas, typeof(LevelLoadFade));
		level.MissionResponse = Engine.Prefab(Make("Mission Result", null));
		level.missionComplete = new AudioClip { name = "mission complete" };
		level.missionFail = new AudioClip { name = "mission failed" };
		level.playerWeapons = weapons;
	}

	// A result dialog: its child 0 holds the kills, headshots and cash texts.
	static GameObject Result(string name, GameObject parent)
	{
		// Hidden until the level shows it. The tests read child 0's children 0 to 2 as kills,
		// headshots and cash, so the loop's order matters.
		var dialog = Hidden(name, parent);
		var scores = Make("Scores", dialog);
		foreach (var line in new[] { "Kills", "Headshots", "Cash" })
			Make(line, scores, typeof(Text));
		return dialog;
	}
}
