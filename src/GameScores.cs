using UnityEngine;

/// <summary>
/// The mission's score, beside LevelControl: reward is the level's pay, set in the scene; kills and
/// headshots are counted by CharacterDamage.
/// </summary>
public class GameScores : MonoBehaviour
{
	public int kills, headshots, reward;
}
