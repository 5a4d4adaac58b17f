/*
 * Turns a hit on a head collider into a headshot. When ApplyDamage arrives, it spawns a headshot
 * marker 1.5 units above the character root, which is six parents up. It turns the marker toward
 * the camera tagged TargetCamera, removes it after 1.2 seconds, plays a sound and forwards the hit
 * to CharacterDamage.HeadShot. Start must find both the character and the PlayerWeapons on the
 * object named FPS Weapons before the first hit.
 */
using UnityEngine;

public class HeadShot : MonoBehaviour
{
	public GameObject headshotTex;
	public AudioClip headshotSound;
	public CharacterDamage chrDmg;

	PlayerWeapons playerWeapons;
	
	// Use this for initialization
	void Start ()
	{
		if (!chrDmg)
		{
			// Falls back to the component on the ancestor six levels up, so the prefab's hierarchy
			// depth must stay the same.
			chrDmg = transform.parent.parent.parent.parent.parent.parent
.GetComponent<CharacterDamage>();
		}
		playerWeapons = GameObject.Find("FPS Weapons").GetComponent<PlayerWeapons>();
	}
	
	void ApplyDamage(float damage)
	{
		// The hit is ignored entirely, with no marker or sound, while the player's selected weapon
		// index is 1 or the character is already dissolving.
		if (playerWeapons.childNum == 1 || chrDmg.IsDissolving ())
		{
			return;
		}
		
		Vector3 pos = transform.parent.parent.parent.parent.parent.parent
.position;
		GameObject textObj = Instantiate(headshotTex, new Vector3(pos.x, pos.y + 1.5f, 
			pos.z), transform.parent.parent.parent.parent.parent.parent
.rotation) as GameObject;
		textObj.transform.LookAt(GameObject.FindGameObjectWithTag("TargetCamera")
.transform);
		// LookAt aims the marker's forward axis at the camera, and this half turn reverses it.
		textObj.transform.Rotate(new Vector3(0,180,0));
		Destroy(textObj, 1.2f);
		PlaySound.PlayClipAtPoint(headshotSound, transform.position, 1);

		if (chrDmg)
		{
			chrDmg.HeadShot (101);
		}
	}
}
