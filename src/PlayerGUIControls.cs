using UnityEngine;
using UnityEngine.UI;

public class PlayerGUIControls : MonoBehaviour
{
	public Slider health;
	public FPSPlayer player;

	// The health bar follows the player's hit points while this is enabled.
	void Update()
	{
		health.value = player.hitPoints;
	}
}
