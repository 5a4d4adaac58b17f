// Stand-in for Unity's player loop: builds the scenes that the host registers, calls the message
// methods by name, and runs frames, invokes, coroutines and delayed destroys in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Timer
		{
			public Object owner;
			public float at, every;
			public Func<bool> step;
		}

		// The host's surface: its scene builders by index, the live objects, and whether Quit was called.
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static AsyncOperation loading;
		static readonly List<Timer> timers = new List<Timer>();

		// Takes an object out of the scene, so it serves only as an original for Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			return go;
		}

		// Destroys the current scene's objects and builds scene index; Awake and OnEnable run once it is built.
		public static void Load(int index)
		{
			foreach (var o in objects.ToArray())
				Object.DestroyImmediate(o);
			loading = null;
			Application.loadedLevel = index;
			scenes[index]();
			foreach (var o in objects.ToArray())
				if (o.transform.parent == null && o.activeSelf)
					Wake(o);
		}

		// Runs frames of a thirtieth of a second for that long, one at least.
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 30)); i++)
				Frame();
		}

		// The key counts as pressed in the next frame.
		public static void Press(KeyCode key) => Input.pressed = key;

		static void Frame()
		{
			Time.deltaTime = Time.timeScale / 30;
			Time.time += Time.deltaTime;
			var load = loading;
			if (load != null)
				load.progress = Math.Min(1, load.progress + 0.5f);
			var due = timers.ToArray();
			var behaviours = objects.SelectMany(o => o.components).OfType<Behaviour>().ToArray();
			foreach (var b in behaviours)
				if (!b.started && Live(b))
				{
					b.started = true;
					Send(b, "Start", null);
				}
			foreach (var b in behaviours)
				if (b.started && Live(b))
					Send(b, "Update", null);
			foreach (var t in due)
			{
				if (t.owner != null && !t.owner)
					timers.Remove(t);
				else if (t.at <= Time.time)
				{
					if (t.step())
						t.at = t.every > 0 ? t.at + t.every : Time.time;
					else
						timers.Remove(t);
				}
			}
			Input.pressed = KeyCode.None;
			if (load != null && load == loading && load.progress == 1)
				Load(load.scene);
		}

		static bool Live(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		internal static void After(Object owner, float delay, float every, Func<bool> step) =>
			timers.Add(new Timer { owner = owner, at = Time.time + delay, every = every, step = step });

		// Awakes what has not been awoken on an object that became active, and runs OnEnable.
		internal static void Wake(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake", null);
				}
				if (c is Behaviour b && b.enabled)
					Send(c, "OnEnable", null);
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Wake(child.gameObject);
		}

		// Calls a message method by name, private ones too. A text argument, as the host types it, is
		// converted to the parameter's type; a returned IEnumerator runs as a coroutine.
		internal static void Send(Component c, string method, object value)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			var p = m.GetParameters();
			if (p.Length > 0 && value is string s && p[0].ParameterType != typeof(string))
				value = p[0].ParameterType.IsEnum ? Enum.Parse(p[0].ParameterType, s) : Convert.ChangeType(s, p[0].ParameterType, CultureInfo.InvariantCulture);
			var result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, p.Length > 0 ? new[] { value } : null, null);
			if (result is IEnumerator routine)
				((MonoBehaviour)c).StartCoroutine(routine);
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public class AsyncOperation
	{
		public float progress;
		internal int scene;
	}

	public static class Application
	{
		public static int loadedLevel;

		// Progress rises by a half each frame; the scene is loaded at the end of the frame in which it reaches 1.
		public static AsyncOperation LoadLevelAsync(int index) => Engine.loading = new AsyncOperation { scene = index };
		public static void Quit() => Engine.quit = true;
		public static void OpenURL(string url) => Console.WriteLine("opens " + url);
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode pressed;
		public static bool GetKeyDown(KeyCode key) => key == pressed;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}
}
