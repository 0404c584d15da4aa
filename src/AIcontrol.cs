/*
 * Drives a computer car: after a start delay it sets ver to 1, steers toward the waypoint numbered
 * by curWaypoint and casts a random power-up from the UI's casters at random intervals. Every
 * frame it also sets wrongWay once the waypoint after lastWaypoint has stayed behind the car for
 * longer than wwtime.
 */
using UnityEngine;

public class AIcontrol : MonoBehaviour {

	RollCagePhysics rollcage;
	public int index = 1;
	
	public float randomTurnFactor = 1f;	
	public Vector2 castTime = new Vector2 (20, 40);
	Transform curW;
	/// <summary>
	/// Seconds before the AI starts the car; timer counts up to it.
	/// </summary>
	float time = 5;
	float timer = 0;
	float wwtime = 1f;
	float wwtimer = 0;
	Caster[] casters;
	float castingTime;
	float castingTimer;
	float hor;
	public Transform nextW;
	
	// Use this for initialization
	void Start () {
		casters = UIInfo.instance.GetComponentsInChildren<Caster> (true);
		rollcage = GetComponent<RollCagePhysics> ();
		randomTurnFactor = Random.Range (1.5f, 5.5f);
		// The first cast comes after a random 20 to 40 seconds with the default castTime.
		castingTime = Random.Range (castTime.x, castTime.y);
	}
	
	// Update is called once per frame
	void Update () {

		if (rollcage == null && GetComponent<RollCagePhysics>()) rollcage = GetComponent<RollCagePhysics>();
		if (rollcage == null) return;

		if (timer > time) 
		{
			if (!rollcage.isStarted) rollcage.isStarted = true;
			
			if (castingTimer > castingTime) 
			{
				// Random.Range on ints excludes the upper bound, so any caster index from 0 to
				// Length-1 can be picked.
				casters[Random.Range(0, casters.Length)].CastEffect(GetComponent<RollCagePhysics>());
				castingTime = Random.Range (castTime.x, castTime.y);
				castingTimer = 0;
			} else castingTimer += Time.deltaTime;

			rollcage.ver = 1;
			
			if (rollcage.waypointHolder != null) 
			{
				if (curW == null || curW.name != "waypoint_" + (rollcage.curWaypoint+1))
				{
					curW = rollcage.waypointHolder.FindChild ("waypoint_" + rollcage.curWaypoint);
				}
			}

			if (curW != null) 
			{
				RaycastHit hit;
				// When turnFactor is not 1 the car runs flipped, so the ray is cast backward and
				// the left and right choices below swap.
				if (rollcage.turnFactor == 1f) 
				{
					// If the waypoint is hit within 20 units straight ahead, steering is released.
					if (Physics.Raycast(transform.position, transform.forward, out hit, 20) && hit.transform == curW) 
					{
						SetImput(false, false);
					} else 
					{
						// Local x above 0.5 means the waypoint lies to the right, giving hor 1,
						// and below -0.5 gives -1. Between the two, SetImput is not called and the
						// last input stays on the car.
						if (transform.InverseTransformPoint (curW.transform.position).x > 0.5f) {
							
							SetImput(true, true);
						}

						if (transform.InverseTransformPoint (curW.transform.position).x < -0.5f) {
							
							SetImput(false, true);
						}
					}
				} else 
				{
					if (Physics.Raycast (transform.position, -transform.forward, out hit, 20) && hit.transform == curW)
					{
						SetImput(false, false);
					} else 
					{
						if (transform.InverseTransformPoint (curW.transform.position).x < -0.5f) {
							
							SetImput(true, true);
						}
						
						if (transform.InverseTransformPoint (curW.transform.position).x > 0.5f) {
							
							SetImput(false, true);
						}
					}
				}
			}
		} else timer += Time.deltaTime;

		if (rollcage.waypointHolder != null) 
		{
			// Substring(9) skips the nine-letter prefix, so a lastWaypoint named waypoint_4 makes
			// nextW waypoint_5.
			if (nextW == null || nextW.name != "waypoint_" + (int.Parse(rollcage.lastWaypoint.name.ToString().Substring(9))+1)) 
			{
				nextW = rollcage.waypointHolder.FindChild("waypoint_" + (int.Parse(rollcage.lastWaypoint.name.ToString().Substring(9))+1));
			}
			
			if (nextW != null && transform.InverseTransformPoint (nextW.transform.position).z < 0) 
			{
				if (wwtimer > wwtime) rollcage.wrongWay = true;
				wwtimer += Time.deltaTime;
			} else 
			{
				wwtimer = 0;
				rollcage.wrongWay = false;
			}
		}
	}

	void SetImput (bool isLeftOrRight, bool clicked)
	{
		if (isLeftOrRight && clicked) 
		{
			hor = 1;
		} else if (!isLeftOrRight && clicked)
		{
			hor = -1;
		} else
		{
			hor = 0;
		}
		if (hor > 1) hor = 1;
		if (hor < -1) hor = -1;

		rollcage.hor = hor;
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.red;
		if (curW != null) Gizmos.DrawCube(curW.transform.position, Vector3.one * 10);
	}
}
