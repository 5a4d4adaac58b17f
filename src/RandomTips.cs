/*
 * Each time the object is enabled, shows one tip picked at random from the fixed list in its Text.
 * With int bounds, Random.Range excludes the upper bound, so every index from 0 to tips.Length - 1
 * can be picked.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RandomTips : MonoBehaviour 
{

	string[] tips = {"Headshot makes zombies easier to kill.",
		"Don't Stick to one\tplace try move on to safe place then shoot.",
		"Zombie Boss - tougher to kill go for headshot.",
		"Keep an eye on crawling zombies.",
		"Use bullets with care else you will be in trouble.",
		"Shot Gun is very powerful semi-automatic gun whichcan blow zombies in a single shot.",
		"Sniper Gun - you can zoom feature for accuracy."
	};

	void OnEnable()
	{
		var txt = GetComponent<Text> ();
		txt.text = "Tip : \n" +  tips[Random.Range(0, tips.Length)];
	}

}
