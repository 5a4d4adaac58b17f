// The start: opens the main menu and reads commands until their end or Application.Quit (see the
// README): wait SECONDS, key NAME, show, or an object's name, a method and an optional argument.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Engine.Load(1);
Engine.Run(0);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	// A name with spaces is typed in double quotes.
	var words = line.StartsWith('"')
		? new[] { line.Split('"')[1] }.Concat(line.Split('"')[2].Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray()
		: line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	float wait = 0;
	try
	{
		if (words[0] == "wait")
			wait = float.Parse(words[1], CultureInfo.InvariantCulture);
		else if (words[0] == "key")
			Engine.Press(Enum.Parse<KeyCode>(words[1]));
		else if (words[0] == "show")
		{
			foreach (var root in Engine.objects.Where(o => o.transform.parent == null))
				Show(root.transform, "");
			Console.WriteLine("music " + (PlaySound.bgMusic && PlaySound.bgMusic.isPlaying ? "playing" : "off") + ", banner " + (AdsManager.bannerShown ? "up" : "down"));
		}
		else
			GameObject.Find(words[0]).SendMessage(words[1], words.ElementAtOrDefault(2));
		Engine.Run(wait);
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + e.Message);
	}
}

// An active object with its UI values and its pose where it has one, then its children indented.
static void Show(Transform t, string indent)
{
	if (!t.gameObject.activeSelf)
		return;
	var values = t.gameObject.GetComponents<Component>().Select(c => c switch
	{
		Text text => " \"" + text.text.Replace("\n", "\\n") + "\"",
		Slider slider => " slider " + slider.value.ToString("0.##"),
		Button button => button.interactable ? " button" : " button (off)",
		Image image => " image " + image.sprite?.name,
		RectTransform rect => " size " + rect.sizeDelta.x.ToString("0.#"),
		_ => ""
	});
	var p = t.localPosition;
	var r = t.localRotation;
	var pose = (p.x != 0 || p.y != 0 || p.z != 0 ? FormattableString.Invariant($" at ({p.x:0.##}, {p.y:0.##}, {p.z:0.##})") : "")
		+ (r.w != 1 ? FormattableString.Invariant($" rotation ({r.x:0.##}, {r.y:0.##}, {r.z:0.##}, {r.w:0.##})") : "");
	Console.WriteLine(indent + t.gameObject.name + string.Concat(values) + pose);
	for (int i = 0; i < t.childCount; i++)
		Show(t.GetChild(i), indent + "  ");
}
