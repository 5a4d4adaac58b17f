using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;
	bool dead;

	// The game's damage message; at 0 hit points the player dies once and tells LevelControl.
	void ApplyDamage(float damage)
	{
		if (dead)
			return;
		hitPoints -= damage;
		if (hitPoints <= 0)
		{
			dead = true;
			GameObject.Find("GameControls").SendMessage("PlayerIsDead");
		}
	}
}
