using UnityEngine;

/// <summary>
/// A zombie's hit points, on its root. It dies once, when they reach 0, and dissolves from then on.
/// </summary>
public class CharacterDamage : MonoBehaviour
{
	public float hitPoints = 100;
	bool dissolving;

	public void HeadShot(int damage)
	{
		GameScores scores = GameObject.Find("GameControls").GetComponent<GameScores>();
		scores.headshots++;
		hitPoints -= damage;
		if (hitPoints <= 0 && !dissolving)
		{
			dissolving = true;
			scores.kills++;
		}
	}

	public bool IsDissolving()
	{
		return dissolving;
	}
}
