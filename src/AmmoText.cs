using UnityEngine;

/// <summary>
/// The HUD's ammo readout. show is true while a gun is selected and false for the empty hands in slot
/// 0; PlayerWeapons sets it at each selection.
/// </summary>
public class AmmoText : MonoBehaviour
{
	public static bool show;
}
