/*
 * A trigger volume that sends any car entering it back to its last waypoint by calling
 * ResetPosition on the RollCagePhysics under the entering collider's root.
 */
using UnityEngine;

public class ResetOnEnter : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.transform.root.GetComponentInChildren<RollCagePhysics>()) {
			other.transform.root.GetComponentInChildren<RollCagePhysics>().ResetPosition();
		}
	}
}
