/*
 * Moves this object through the children of waypointHolder in order: waypoint_1, waypoint_2, and
 * so on. It eases its rotation and heading toward nextW at a constant speed and loops back to
 * waypoint_1 after the last.
 */
using UnityEngine;

/// <summary>
/// Move camera waypoints.
/// </summary>

public class MoveCameraWaypoints : MonoBehaviour {
	public Transform nextW;
	public Transform waypointHolder;
	public int curWaypoint;
	public float rotationSpeed=5.0f;
	public float speed=20.0f;
	private Vector3 movingV;
	
	void Start () {
		movingV=transform.forward;
	}
	
	void Update () {
		Vector3 direction=nextW.position-transform.position;
		Quaternion goalRot=Quaternion.LookRotation(direction.normalized);
		
		transform.rotation = Quaternion.Lerp(transform.rotation,goalRot,rotationSpeed*Time.deltaTime);
		
		movingV=Vector3.Lerp(movingV,direction.normalized,Time.deltaTime*30.0f);
		
		transform.position+=movingV*speed*Time.deltaTime;
		
		
		// Once nextW is closer than one frame's travel, the trigger handler is called directly, so
		// a missed collision still advances.
		if(Vector3.Distance(nextW.transform.position,transform.position)<speed*Time.deltaTime){
			OnTriggerEnter(nextW.transform.collider);
		}
	}
	
	void OnTriggerEnter(Collider other){
		// Only the expected waypoint, tagged "waypoint" and named after curWaypoint, advances the
		// count.
		if(other.transform.tag=="waypoint" && other.transform.name=="waypoint_"+curWaypoint){
			curWaypoint++;
			// With 5 children, leaving waypoint_5 makes curWaypoint 6, which exceeds 5 and resets
			// to 1.
			if(curWaypoint>waypointHolder.childCount){
				curWaypoint=1;
			}
			nextW=waypointHolder.FindChild("waypoint_"+curWaypoint);
		}
	}
}
