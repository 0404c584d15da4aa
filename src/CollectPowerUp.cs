/*
 * Pickup that hides its collider and first child when enabled and shows them again after time
 * seconds. A car with no power-up and no AIcontrol takes powerUpIndex on touch.
 */
using UnityEngine;

public class CollectPowerUp : MonoBehaviour {
	public float time = 5;
	public int powerUpIndex = 1;

	public void OnEnable () 
	{
		collider.enabled = false;
		transform.GetChild (0).gameObject.SetActive (false);
		Invoke ("Show", time);
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.transform.root.GetComponentInChildren<RollCagePhysics>() != null &&
		    other.transform.root.GetComponentInChildren<RollCagePhysics>().powerUp == 0) 
		{
			RollCagePhysics R = other.transform.root.GetComponentInChildren<RollCagePhysics>();
			if (!R.GetComponent<AIcontrol>())
			{
				R.powerUp = powerUpIndex;
				if (R.networkView && R.networkView.isMine) 
				{
					R.networkView.RPC("HidePO", RPCMode.Others, powerUpIndex);
				}
				// Calling OnEnable again hides the pickup and restarts its respawn delay.
				OnEnable();
			}
		}
	}

	void Show () 
	{
		collider.enabled = true;
		transform.GetChild (0).gameObject.SetActive (true);
	}
}
