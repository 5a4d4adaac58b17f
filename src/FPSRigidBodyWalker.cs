using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
	// Forward input, -1 to 1; MyFpsWalker sets it.
	public float inputY;
	public float walkSpeed = 4;

	void Update()
	{
		transform.position += transform.forward * (inputY * walkSpeed * Time.deltaTime);
	}
}
