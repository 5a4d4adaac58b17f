using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
	public Transform target;
	
	// Update is called once per frame
	void Update ()
	{
		// Clearing the quaternion's z without normalizing only roughly removes roll.
		transform.LookAt(target);
		Quaternion orientation = transform.rotation;
		orientation.z = 0;
		transform.rotation = orientation;
	}
}
