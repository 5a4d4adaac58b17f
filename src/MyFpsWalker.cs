using UnityEngine;

public class MyFpsWalker : MonoBehaviour 
{
	public FPSRigidBodyWalker player;
	public Transform target; //Object which is to be followed
	public Transform Cam;
	public bool walk = true;
	// Use this for initialization
	void Start () 
	{
		if(!player)
		{
			player = GameObject.FindWithTag("Player").GetComponent<FPSRigidBodyWalker>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(walk)
		{
			// Forces forward input every frame, so the player walks on its own while walk is true.
			player.inputY = 1;
			Cam.LookAt(target);
		}
		else
		{
			player.inputY = 0;
		}
	}
}
