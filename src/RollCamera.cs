/*
 * Follows a car with a smoothed camera rig and ties camera effects to the car's state. Position
 * always eases toward the car, but rotation eases only while CheckGround is true, so the view
 * holds its angle in the air. Motion blur is on while the car carries a SpeedEffect, with the
 * amount chosen by the sign of its accEffect.
 */
using UnityEngine;

public class RollCamera : MonoBehaviour 
{
	public RollCagePhysics rollcage;
	public float speed = 10;
	public float rotspeed = 3;
	public float speedBlur = 0.5f;
	public float slowBlur = 1;
	
	void LateUpdate() 
	{
		if (rollcage == null)
			return;
		
		if (rollcage.GetComponent<SpeedEffect>() && !transform.GetComponentInChildren<Camera>().GetComponent<MotionBlur>().enabled) {
			transform.GetComponentInChildren<Camera>().gameObject.GetComponent<MotionBlur>().enabled = true;
		}
		if (!rollcage.GetComponent<SpeedEffect>() && transform.GetComponentInChildren<Camera>().GetComponent<MotionBlur>().enabled) {
			transform.GetComponentInChildren<Camera>().GetComponent<MotionBlur>().enabled = false;
		}
		
		transform.position = Vector3.Lerp(transform.position, rollcage.transform.position, Time.deltaTime * speed);
		if (Check())
			transform.rotation = Quaternion.Lerp(transform.rotation, rollcage.transform.rotation, Time.deltaTime * rotspeed);
		// Field of view grows with speed: 60° at rest, 75° at 150 and 90° at 300; reversing
		// narrows it below 60°.
		if (transform.GetComponentInChildren<Camera>().fieldOfView != 60 + 30*rollcage.curSpeed/300)
		transform.GetComponentInChildren<Camera>().fieldOfView = 60 + 30*rollcage.curSpeed/300;
		
		if(rollcage.GetComponent<SpeedEffect>()){
			if (rollcage.GetComponent<SpeedEffect>().accEffect > 0) {
				// A positive accEffect uses speedBlur and a negative one uses slowBlur; zero
				// leaves the blur amount as it was.
				transform.GetComponentInChildren<Camera>().gameObject.GetComponent<MotionBlur>().blurAmount = speedBlur;
			}
			if (rollcage.GetComponent<SpeedEffect>().accEffect < 0) {
				transform.GetComponentInChildren<Camera>().gameObject.GetComponent<MotionBlur>().blurAmount = slowBlur;
			}
		}

	}
	
	bool Check()
	{
		
		if (rollcage.CheckGround()) {
			return true;
		}
		return false;
	}	
}
