/*
 * Drives a homing projectile that follows the track's waypoints before going for the race leader.
 * OnEnable picks a starting waypoint: the owner's last waypoint, or else the child of the
 * "waypoints" object nearest the projectile. It also finds the car with rank 1. Update flies
 * straight at nextW and, once within 1 unit, passes that waypoint's collider to OnTriggerEnter, so
 * reaching a waypoint by distance and by trigger run the same code. After more than a full lap of
 * waypoints, the leader is re-picked each frame, homed on at close range and, on contact, hit with
 * an explosion that also destroys the projectile.
 */
using UnityEngine;

public class MissleEffect : MonoBehaviour
{
	public AudioSource siren;
	public RollCagePhysics owner;
	public RollCagePhysics target;
	private RollCagePhysics[] targets;
	public float rotationSpeed = 50.0f;
	public float speed = 150.0f;
	
	public Transform nextW;
	public Transform waypointHolder;
	public int curWaypoint = 0;
	/// <summary>
	/// Counts waypoints passed in the expected order; homing, the siren and detonation wait until
	/// it exceeds the holder's child count, so more than one full lap.
	/// </summary>
	int wCount = 0;
	
	public GameObject explosion;

	
	void OnEnable()
	{
		if (owner == null || owner.waypointHolder == null) {
			// Nearest-waypoint search: starts from child 0 and takes any child that is closer.
			waypointHolder = GameObject.Find("waypoints").transform;
			nextW = waypointHolder.GetChild(0).transform;
			for (int i = 0; i < waypointHolder.childCount; i ++) {
				if (Vector3.Distance(waypointHolder.GetChild(i).transform.position, transform.position) < Vector3.Distance(nextW.transform.position, transform.position)) {
					nextW = waypointHolder.GetChild(i).transform;
				}
			}
			// Waypoint names are expected as "waypoint_" plus a number; Substring(9) drops those
			// nine characters, so "waypoint_12" yields 12 and any other form throws.
			curWaypoint = int.Parse(nextW.name.Substring(9));
		}
		else {
			nextW = owner.lastWaypoint;
			curWaypoint = int.Parse(nextW.name.Substring(9));
			waypointHolder = owner.waypointHolder;
		}
		// The car list is taken once here; Update checks entries for null because cars may be
		// destroyed later.
		targets = FindObjectsOfType<RollCagePhysics>();
		foreach(RollCagePhysics rc in targets) {
			if (rc.rank == 1) {
				target = rc;
				break;
			}
		}

	}


	void Update () 
	{
		if (wCount > waypointHolder.childCount) {
			foreach(RollCagePhysics rc in targets) {
				if (rc != null && rc.rank == 1) {
					target = rc;
					break;
				}
			}
			if (target != null) {
				// Within 100 units the target itself becomes nextW, so the projectile stops
				// following waypoints and flies straight at it.
				if (Vector3.Distance(transform.position, target.transform.position) < 100) {
					nextW = target.transform;
				}
				// The siren plays only where the target is the local player: a car whose network
				// view is owned here, or one with no network view and no AIcontrol.
				if ((target.networkView && target.networkView.isMine) || (!target.networkView && !target.GetComponent<AIcontrol>())) {
					if (!siren.isPlaying) {
						siren.Play();
					}
				}
				else {
					siren.Stop();
				}
			}
		}

		if (nextW != null) {
			Vector3 dir = (nextW.position - transform.position);
			transform.rotation = Quaternion.LookRotation(dir.normalized);

			transform.position += dir.normalized * speed * Time.deltaTime;
			
			if (Vector3.Distance(nextW.transform.position, transform.position) < 1) {
				// A waypoint without its own collider falls back to the first collider found on it
				// or its children.
				if (nextW.transform.collider) {
					OnTriggerEnter(nextW.transform.collider);
				}
				else {
					OnTriggerEnter(nextW.GetComponentInChildren<Collider>());					
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the waypoint numbered curWaypoint advances progress, so touching any other waypoint
		// changes nothing.
		if (other.transform.tag == "waypoint" && other.transform.name == "waypoint_" + curWaypoint) {
			wCount ++;
			curWaypoint ++;
			// Numbering runs 1 to childCount, so with 10 waypoints the one after waypoint_10 is
			// waypoint_1.
			if (curWaypoint > waypointHolder.childCount) {
				curWaypoint = 1;
			}
			nextW = waypointHolder.FindChild("waypoint_" + curWaypoint);
		}
		
		// Root comparison lets any collider in the target's hierarchy count as a hit.
		if (target != null && other.transform.root == target.transform.root && wCount > waypointHolder.childCount) {
			GameObject exp = Instantiate(explosion, target.transform.position, target.transform.rotation) as GameObject;
			// The explosion is parented to the RollCageImage beside the target and centred on it,
			// so it follows the smoothed visible body.
			exp.transform.parent = target.transform.parent.GetComponentInChildren<RollCageImage>().transform;
			exp.transform.localPosition = Vector3.zero;
			exp.SetActive(true);
			// A shield absorbs the hit; without one, the impact flag starts the flip sequence in
			// RollCagePhysics.FixedUpdate.
			if (target.transform.GetComponent<ShieldEffect>()) {
				target.transform.GetComponent<ShieldEffect>().Deactivate();
			}
			else {
				target.impact = true;
			}
			Destroy(this.gameObject);
		}
	}

}
