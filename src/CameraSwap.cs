/*
 * Keeps the car camera on the side the car is running on. A positive turnFactor eases it to
 * normalPos and defaultRotation, a negative one eases it to swaptPos with the view rolled 180
 * degrees, and zero leaves it where it is.
 */
using UnityEngine;

public class CameraSwap : MonoBehaviour {

	public Vector3 normalPos;
	public Vector3 swaptPos;
	public RollCagePhysics rollphysics;
	public Vector3 defaultRotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (rollphysics == null) return;
		if (!camera.enabled) camera.enabled = true;
		// Blur scales with speed: a curSpeed of -30 with a maxSpeed of 60 gives 0.5.
		if (GetComponent<MotionBlur>() && GetComponent<MotionBlur>().enabled) GetComponent<MotionBlur>().blurAmount = Mathf.Abs (rollphysics.curSpeed) / rollphysics.maxSpeed;
		if (rollphysics.turnFactor > 0) 
		{
			// Eases in at ten times deltaTime per frame until within 0.1 units, then snaps exactly
			// so the camera settles.
			if (Vector3.Distance (transform.localPosition, normalPos) > 0.1f)
			{
				transform.localPosition = Vector3.Slerp(transform.localPosition, normalPos, Time.deltaTime * 10);
				transform.localEulerAngles = Vector3.Slerp(transform.localEulerAngles, defaultRotation, Time.deltaTime * 10);
			} else 
			{
				transform.localPosition = normalPos;
				transform.localEulerAngles = defaultRotation;
			}
		}
		
		if (rollphysics.turnFactor < 0) 
		{
			if (Vector3.Distance (transform.localPosition, swaptPos) > 0.1f) 
			{
				transform.localPosition = Vector3.Slerp (transform.localPosition, swaptPos, Time.deltaTime * 10);
				transform.localEulerAngles = Vector3.Slerp(transform.localEulerAngles, defaultRotation + new Vector3 (0, 0, 180), Time.deltaTime * 10);
			} else 
			{
				transform.localPosition = swaptPos;
				transform.localEulerAngles = defaultRotation + new Vector3 (0, 0, 180);
			}
		}
	}
}
