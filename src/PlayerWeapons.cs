using System.Collections;
using UnityEngine;

/// <summary>
/// The player's weapon slots; slot 0 is the empty hands. childNum is the selected slot.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
	public int childNum;

	void Start()
	{
		StartCoroutine(SelectWeapon(childNum));
	}

	public IEnumerator SelectWeapon(int index)
	{
		for (int i = 0; i < weaponOrder.Length; i++)
		{
			weaponOrder[i].SetActive(i == index);
		}
		childNum = index;
		AmmoText.show = index != 0;
		yield return null;
	}
}
