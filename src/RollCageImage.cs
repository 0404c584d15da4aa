/*
 * Makes the visible body trail the physics car, easing position and rotation toward it in
 * LateUpdate after the physics step has moved it.
 */
using UnityEngine;

public class RollCageImage : MonoBehaviour 
{
	public RollCagePhysics roll;
	public float speed = 10;
	public float rotspeed = 3;
	
	void LateUpdate() 
	{
		if (roll == null)
			return;
		// The lerp factor depends on frame time: at speed 10 and 60 fps each frame closes about a
		// sixth of the remaining gap.
		transform.position = Vector3.Lerp(transform.position, roll.transform.position, Time.deltaTime * speed);
		transform.rotation = Quaternion.Lerp(transform.rotation, roll.transform.rotation, Time.deltaTime * rotspeed);
	}

	
}
