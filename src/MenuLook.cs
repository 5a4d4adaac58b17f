/*
 * Slides this object back and forth along local x. Each frame adds speedX to offsetX and places
 * the object offsetX from its start position. speedX then changes by 0.002 × sensitivityX ×
 * deltaTime, downward or upward depending on direction. When offsetX passes a bound it is clamped
 * there, speed resets to 0 and the direction flips.
 */
using UnityEngine;

public class MenuLook : MonoBehaviour 
{
	public float sensitivityX = 1f;

	public float minimumX = -360f;
	public float maximumX = 360f;

	/// <summary>
	/// speedX drifts slowly. offsetX is the offset it adds up, held within minimumX..maximumX.
	/// </summary>
	private float speedX;

	public static bool canScroll = true;

	private bool autoLookForward = true;

	private Vector3 originalposition;

	private float offsetX;

	void Update()
	{
		if (canScroll) {

			speedX = ClampAngle (speedX, minimumX, maximumX);
		
			offsetX += speedX;

			Vector3 position = originalposition;
			position.x += offsetX;
			transform.localPosition = position;
		
			if (autoLookForward) {
				speedX -= ((0.1f * sensitivityX) * Time.deltaTime) / 50;
			} else {
				speedX += ((0.1f * sensitivityX) * Time.deltaTime) / 50;
			}

			if (offsetX > maximumX) {
				speedX = 0;
				autoLookForward = true;
				offsetX = maximumX;

			}

			if (offsetX < minimumX) {
				speedX = 0;
				autoLookForward = false;
				offsetX = minimumX;
			}
		} 
	}
	void Start () 
	{
		// canScroll is static and keeps its value across scene loads, so it is reset here.
		canScroll = true;
		originalposition = transform.localPosition;
	}

	public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360) {
			angle += 20f;
		}
		if (angle > 20) {
			angle -= 20;
		}

		return Mathf.Clamp (angle, min, max);
	}
}
