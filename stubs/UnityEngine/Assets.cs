// Stand-ins for Unity's saved settings, sound, cameras and animation: no sound device or renderer
// here, so sounds are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// Keys live in a plain file in the working folder: read on first use, written on Save.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys => keys ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Keys.ContainsKey(key);
		public static int GetInt(string key) => HasKey(key) ? int.Parse(Keys[key]) : 0;
		public static string GetString(string key) => HasKey(key) ? Keys[key] : "";
		public static void SetInt(string key, int value) => Keys[key] = value.ToString();
		public static void SetString(string key, string value) => Keys[key] = value;
		public static void DeleteKey(string key) => Keys.Remove(key);
		public static void DeleteAll() => Keys.Clear();
		public static void Save() => File.WriteAllLines(file, Keys.Select(p => p.Key + "\t" + p.Value));
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volume = 1) => PlayClipAtPoint(clip, transform.position, volume);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) => Console.WriteLine("plays " + clip.name);
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	// Once enabled, plays its clip for clipLength seconds, then sends clipEndEvent to its object.
	public class Animator : Behaviour
	{
		public float clipLength;
		public string clipEndEvent;
		float played;

		void OnEnable() => played = 0;

		void Update()
		{
			played += Time.deltaTime;
			if (played >= clipLength && played - Time.deltaTime < clipLength)
				SendMessage(clipEndEvent);
		}
	}
}
