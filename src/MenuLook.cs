using UnityEngine;

public class MenuLook : MonoBehaviour 
{
	public float sensitivityX = 1f;

	public float minimumX = -360f;
	public float maximumX = 360f;

	/// <summary>
	/// positionX is a speed that drifts slowly. newPos is the offset it adds up, held within
	/// minimumX..maximumX.
	/// </summary>
	private float positionX;

	public static bool canScroll = true;

	private bool autoLookForward = true;

	private Vector3 originalposition;

	private float newPos;

	void Update()
	{
		if (canScroll) {

			positionX = ClampAngle (positionX, minimumX, maximumX);
		
			// The offset is applied to the starting position, which is kept unchanged between
			// frames.
			newPos += positionX * 1;

			Vector3 temp = originalposition;
			originalposition.x = originalposition.x + newPos;
			transform.localPosition = originalposition;
			originalposition = temp;
		
			if (autoLookForward) {
				positionX -= ((0.1f * sensitivityX) * Time.deltaTime) / 50;
			} else {
				positionX += ((0.1f * sensitivityX) * Time.deltaTime) / 50;
			}

			// At either end the speed resets and the drift turns around.
			if (newPos > maximumX) {
				positionX = 0;
				autoLookForward = true;
				newPos = maximumX;

			}

			if (newPos < minimumX) {
				positionX = 0;
				autoLookForward = false;
				newPos = minimumX;
			}
		} 
	}
	void Start () 
	{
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
