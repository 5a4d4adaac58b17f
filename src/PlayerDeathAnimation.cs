/*
 * Ended finishes the death camera sequence: it stops the Animator and holds a heavy motion blur.
 * It then reports Failed to the LevelControl tagged GameControls unless the level is already
 * Clear.
 */
using UnityEngine;

public class PlayerDeathAnimation : MonoBehaviour
{
	MotionBlur blurEffect;
	LevelControl levelControls;
	
	void Start ()
	{
		blurEffect = transform.GetChild(0).gameObject.GetComponent<MotionBlur>();
		levelControls = GameObject.FindGameObjectWithTag("GameControls").
GetComponent<LevelControl>();
	}
	
	void Ended ()
	{
		GetComponent<Animator>().enabled = false;
		blurEffect.extraBlur = true;
		blurEffect.blurAmount = 0.92f;
		if(levelControls.gameStatus != GameStatus.Clear)
			levelControls.GameStatusChange(GameStatus.Failed);
	}
}
