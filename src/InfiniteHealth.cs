/*
 * Resets the hit points of the FPSPlayer on the object tagged Player to 200 every second, starting
 * one second after Awake.
 */
using UnityEngine;

public class InfiniteHealth : MonoBehaviour
{
	public FPSPlayer fpsPlayer;
	
	// Use this for initialization
	void Awake ()
	{
		if(fpsPlayer == null)
		{
			fpsPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>();
		}
		InvokeRepeating("UpdateHealth", 1, 1);
	}
	
	void UpdateHealth()
	{
		fpsPlayer.hitPoints = 200;
	}
}
