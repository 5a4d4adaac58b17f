// Stand-in for the screen fade, a renderer effect: it keeps the colour and how far the fade has gone
// (0 to 1); nothing is drawn.
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
	public Color color;
	public float fade;
	float fadeLength;

	// Every caller passes false: no level is loaded here, the result dialogs choose what loads next.
	public void FadeAndLoadLevel(Color color, float fadeLength, bool loadLevel)
	{
		this.color = color;
		this.fadeLength = fadeLength;
	}

	void Update()
	{
		if (fadeLength > 0)
			fade = Mathf.Clamp(fade + Time.deltaTime / fadeLength, 0, 1);
	}
}
