// Stand-in for the motion blur image effect of the renderer: it keeps its settings; nothing is drawn.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public bool extraBlur;
	public float blurAmount;
}
