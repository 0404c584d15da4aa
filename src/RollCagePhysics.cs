/*
 * Simulates an arcade race car on a rigidbody and tracks its race progress. FixedUpdate adds up
 * race time and works out signed forward speed. It then applies either the driving forces
 * (throttle, side grip, steering, custom gravity) or the flip that follows a projectile impact,
 * and finally updates wheel visuals, which side is down, and rank. OnTriggerEnter steps through
 * the numbered waypoints in order, counts laps and finishes the car; CalculateRank compares
 * progress with every RollCagePhysics in the scene. In multiplayer the owning peer sends its
 * progress, rank and finish to the others through RPCs, which the RPC methods here receive.
 */
using UnityEngine;
using System.Collections.Generic;

public class RollCagePhysics : MonoBehaviour 
{
	[HideInInspector]public bool isFinished = false;
	public float totalTime = 0;
	[HideInInspector]public bool isStarted = false;
	public int powerUp = 0;
	
	public int bodySkin = 0;
	public GameObject[] bodiesP;
	public GameObject[] bodiesV;
	public float driftFactor = 0.8f;
	public float acc = 300;
	public float maxSpeed = 200;
	[HideInInspector]
	public float turnFactor = 1;
	/// <summary>
	/// Starts at 1 and goes up each time waypoint 1 is crossed once the waypoint holder is known.
	/// </summary>
	public int curLap = 1;
	/// <summary>
	/// Number of the next waypoint that counts for progress.
	/// </summary>
	public int curWaypoint = 0;
	public Transform lastWaypoint;
	/// <summary>
	/// Lap number used for ranking; it drops by one when the car enters a high-numbered waypoint
	/// right after waypoint 1, which is crossing the line backwards.
	/// </summary>
	public int curLapRank = 0;
	public int rank = 1;
	public float steeringPointEuler = 3;
	public Transform waypointHolder;
	public float gravity = 100;
	public float curSpeed;
	public AnimationCurve steeringFactor;
	/// <summary>
	/// Indices 0–1 are wheel colliders on one face and 2–3 on the opposite face, so the car counts
	/// as grounded on either side.
	/// </summary>
	public Transform[] frontWheels;
	public Transform[] backWheels;
	
	public Transform[] frontWheelsVisible;
	public Transform[] backWheelsVisible;
	
	[HideInInspector]
	public float hor;
	[HideInInspector]
	public float ver;
	
	void OnEnable()
	{
		
		// Side grip removes at most driftFactor of sideways speed per step, so AI cars at 10 lose
		// nearly all sliding at once, while the default 0.8 lets them drift.
		if (GetComponent<AIcontrol>()) driftFactor = 10;
		
		print (PlayerInfo.isSinglePlayer);
		
		// Snapshot of the cars for CalculateRank; StartRace refreshes it on every car through
		// GetAllRollcages.
		rollcages = new List<RollCagePhysics>();
		rollcages.AddRange(FindObjectsOfType<RollCagePhysics>());	
		
		if (!PlayerInfo.isSinglePlayer) {
			// In multiplayer the camera and camera swap follow only the car owned by this peer.
			if (GetComponent<NetworkView>() && GetComponent<NetworkView>().isMine) {
				FindObjectOfType<RollCamera>().rollcage = this;
				FindObjectOfType<CameraSwap>().rollphysics = this;
			}
		}
		else {
			// In single player the network views under the parent are destroyed, so later checks
			// for a NetworkView or networkView find none.
			foreach(NetworkView nv in transform.parent.GetComponentsInChildren<NetworkView>()) {
				Destroy(nv);
			}
		}
	}


	[HideInInspector]public List<RollCagePhysics> rollcages;

	void FixedUpdate () 
	{
		if (isStarted) {
			totalTime += Time.deltaTime;	
		}
		
		// Signed speed along the car's facing: moving backwards at 5 units/s gives curSpeed -5.
		if (Vector3.Dot(transform.forward, rigidbody.velocity) < 0) {
			curSpeed =  - Vector3.Project(rigidbody.velocity, transform.forward).magnitude;
		}
		else {
			curSpeed = Vector3.Project(rigidbody.velocity, transform.forward).magnitude;
		}
		
		if (!impact) {
			// A car that is flagged as going the wrong way and has almost stopped is sent back to
			// its last waypoint.
			if (rigidbody.velocity.magnitude < 2 && wrongWay) {
				ResetPosition();
			}
			if (CheckGround()) {
				// Driving force applies only below both the car's and the global speed limit, either
				// way; otherwise forward speed bleeds off by 2% each step.
				if (Mathf.Abs(curSpeed) < maxSpeed && Mathf.Abs(curSpeed) < PlayerInfo.maxSpeed && ver != 0) {
					rigidbody.AddForce((transform.forward*ver).normalized*acc);
				}
				else {
					transform.rigidbody.velocity -= Vector3.Project(
						transform.rigidbody.velocity, 
						transform.forward) * 0.02f;	
				}
				
				
				
				// Side grip: sideways speed above driftFactor shrinks by driftFactor, and anything
				// smaller is removed completely.
				if (Vector3.Project(transform.rigidbody.velocity, transform.right).magnitude > driftFactor) {
					transform.rigidbody.velocity -= Vector3.Project(
						transform.rigidbody.velocity, 
						transform.right).normalized * driftFactor;	
				}
				else {
					transform.rigidbody.velocity -= Vector3.Project(
						transform.rigidbody.velocity, 
						transform.right);						
				}
				// Angular velocity is set outright each grounded step, so steering replaces any
				// spin from collisions.
				rigidbody.angularVelocity = SteeringVector();
				
				// Braking: moving forward with reverse input adds 4×acc backwards on top of any
				// drive force.
				if (curSpeed > 0 && ver < 0) {
					rigidbody.AddForce((transform.forward*ver).normalized*4*acc);
				}
				
				// Near standstill with no throttle and the right side down, velocity is cut to 5%
				// and sliding removed so the car settles; gravity is skipped in that case.
				if (curSpeed < 2 && curSpeed > -2 && ver == 0 && turnFactor != -1) {
					rigidbody.velocity *= 0.05f;
					transform.rigidbody.velocity -= Vector3.Project(
						transform.rigidbody.velocity, 
						transform.right);
				}
				else {
					Gravity();					
				}
			}
			else {
				Gravity();
			}
		}
		else {
			// After an impact, once the timer has run down from 0.15 s, the car is stopped, thrown
			// upward and spun about its forward axis, and the timer resets for the next impact.
			if (impactTimer <= 0) {
				rigidbody.velocity *= 0;
				rigidbody.AddForce(transform.up * 5000);
				rigidbody.AddRelativeTorque(Vector3.forward * 100000);
				impact = false;
				impactTimer = 0.15f;
			}
			else {
				impactTimer -= Time.deltaTime;
			}
		}
		SetWheels();
		TurnFactor();
		if (!isFinished) {
			// Rank is computed only for a car without a network view or one owned here; other cars
			// receive theirs through SendRank.
			if (!this.GetComponent<NetworkView>() || this.networkView.isMine) {
				CalculateRank();
			}
		}
	}
	
	public bool wrongWay;	
	
	/// <summary>
	/// True when all four wheels of either face are grounded.
	/// </summary>
	public bool CheckGround()
	{
		if (backWheels[0].GetComponent<WheelCollider>().isGrounded &&
			backWheels[1].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[0].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[1].GetComponent<WheelCollider>().isGrounded) {
					return true;
		}
		else if (backWheels[2].GetComponent<WheelCollider>().isGrounded &&
				backWheels[3].GetComponent<WheelCollider>().isGrounded &&
				frontWheels[2].GetComponent<WheelCollider>().isGrounded &&
				frontWheels[3].GetComponent<WheelCollider>().isGrounded) {
					return true;
		}		
		return false;
	}
	/// <summary>
	/// Checks only the face of wheels 0–1.
	/// </summary>
	public bool CheckBottomGround()
	{
		if (backWheels[0].GetComponent<WheelCollider>().isGrounded &&
			backWheels[1].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[0].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[1].GetComponent<WheelCollider>().isGrounded) {
					return true;
		}
		return false;
	}
	
	void SetWheels()
	{
		for (int i = 0; i < frontWheelsVisible.Length; i ++) {
			// The steering angle is turnFactor × 30 × curve × hor degrees: full left input with
			// the curve at 0.5 gives 15°.
			frontWheelsVisible[i].localEulerAngles = new Vector3(frontWheelsVisible[i].localEulerAngles.x,
															turnFactor * 30 * steeringFactor.Evaluate(curSpeed/maxSpeed) * hor,
															frontWheelsVisible[i].localEulerAngles.z);
			frontWheelsVisible[i].GetChild(0).Rotate(curSpeed * turnFactor, 0, 0);
			
		}
		for (int i = 0; i < backWheelsVisible.Length; i ++) {
			backWheelsVisible[i].Rotate(curSpeed * turnFactor, 0, 0);
		}
	}
	
	
	Vector3 SteeringVector()
	{
		// Below speed 10, steering scales with speed (5 gives half), and a negative speed reverses
		// it while backing up.
		float actLow = 1;
		if (curSpeed < 10) {
			actLow = curSpeed / 10;
		}
		float leftright = hor * steeringPointEuler * steeringFactor.Evaluate(curSpeed/maxSpeed) * actLow;
		return transform.TransformDirection(new Vector3(
			0,
			leftright * turnFactor,
			0));
	}
	
	/// <summary>
	/// turnFactor becomes 1 or -1 depending on which face has all four wheels down, and keeps its
	/// last value while neither does.
	/// </summary>
	void TurnFactor()
	{
		if (backWheels[0].GetComponent<WheelCollider>().isGrounded &&
			backWheels[1].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[0].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[1].GetComponent<WheelCollider>().isGrounded) {
					turnFactor = 1;
		}
		
		if (backWheels[2].GetComponent<WheelCollider>().isGrounded &&
			backWheels[3].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[2].GetComponent<WheelCollider>().isGrounded &&
			frontWheels[3].GetComponent<WheelCollider>().isGrounded) {
					turnFactor = -1;
		}
	}
	
	void Gravity()
	{
		// In the air or when slow, gravity pulls down in world space; when the car lies on its
		// side (60°–120° from upright), spinning about its forward axis rolls it back.
		if (!CheckGround() || curSpeed < 10) {
			rigidbody.AddForce(-Vector3.up * gravity);
			if (Vector3.Angle(Vector3.up, transform.up) > 60 &&
				Vector3.Angle(Vector3.up, transform.up) < 120) {
					rigidbody.angularVelocity = - transform.forward*5;
			}
		}
		else {
			// When grounded and moving, the push runs along the car's own up axis toward the face
			// that is down, not toward world down.
			rigidbody.AddForce(-turnFactor*transform.up * gravity);
		}
		// The timer grows only while airborne with nothing below, and after more than 3 s the car
		// is reset.
		if (!CheckGround() && !Physics.Raycast(transform.position-Vector3.up*2, -Vector3.up*1000)) {
			resetTimer += Time.fixedDeltaTime;
		}
		else {
			resetTimer = 0;
		}
		if (resetTimer > 3) {
			ResetPosition();
		}
	}
	
	public float resetTimer = 0;
	
	void OnTriggerEnter(Collider other)
	{
		// Only the expected waypoint counts; the first crossing of waypoint 1 only records the
		// holder, and later crossings add a lap.
		if (other.transform.tag == "waypoint" && other.transform.name == "waypoint_" + curWaypoint) {
			if (curWaypoint == 1) {
				if (waypointHolder == null) {
					waypointHolder = other.transform.parent;
				}
				else {
					curLap ++;
				}
			}
			else if (waypointHolder == null){
				waypointHolder = other.transform.parent;	
			}
			curLapRank = curLap;
			curWaypoint ++;
			if (curWaypoint > waypointHolder.childCount) {
				curWaypoint = 1;
				
			}
			// With lapCount 2, the car finishes when curLap reaches 3.
			if (curLap > PlayerInfo.lapCount && PlayerInfo.lapCount != 0) {
				isFinished = true;
				CalculateRank();
				if (networkView && networkView.isMine && !PlayerInfo.isSinglePlayer) {
					networkView.RPC("SendFinish", RPCMode.Others, rank, totalTime);
				}
				// A kinematic body and a disabled component stop all further physics and progress
				// updates for this car.
				rigidbody.isKinematic = true;
				if (GetComponent<AIcontrol>()) {
					GetComponent<AIcontrol>().enabled = false;
				}
				this.enabled = false;
			}
		}
		// Any waypoint updates lastWaypoint, in or out of order, and that waypoint is used for
		// resets and ranking.
		if (other.transform.tag == "waypoint") {
			int waypLast = 1;
			if (lastWaypoint != null) {
				waypLast = int.Parse(lastWaypoint.name.ToString().Substring(9));
			}
			lastWaypoint = other.transform;
			int waypI = int.Parse(lastWaypoint.name.ToString().Substring(9));
			// Going from waypoint 1 straight to a higher number other than 2 (for example 1 then
			// 10) means crossing the line backwards.
			if (waypLast == 1 && waypI > waypLast+1) {
				curLapRank --;
			}
		}
		
		// Buffered, so peers that join later still receive the latest progress.
		if (GetComponent<NetworkView>() && networkView.isMine && !PlayerInfo.isSinglePlayer && lastWaypoint != null) {
			networkView.RPC("SetMyRank", RPCMode.OthersBuffered, curWaypoint, curLap, totalTime, int.Parse(lastWaypoint.name.ToString().Substring(9)), curLapRank);
		}
	}
	
	public void ResetPosition()
	{
		resetTimer = 0;
		rigidbody.velocity *= 0;
		curSpeed = 0;
		rigidbody.angularVelocity *= 0;
		// AI cars reset to their next expected waypoint; other cars reset to the last waypoint
		// touched.
		if (transform.GetComponent<AIcontrol>() && waypointHolder != null) {
			lastWaypoint = waypointHolder.FindChild("waypoint_"+curWaypoint.ToString());
		}
		if (lastWaypoint != null) {
			transform.rotation = lastWaypoint.rotation;
			transform.position = lastWaypoint.position;
		}
	}
	
	public void GetAllRollcages()
	{
		rollcages = new List<RollCagePhysics>();
		rollcages.AddRange(FindObjectsOfType<RollCagePhysics>());
	}
	
	void CalculateRank()
	{
		if (rollcages == null || rollcages.Count < 1) {
			rollcages = new List<RollCagePhysics>();
			rollcages.AddRange(FindObjectsOfType<RollCagePhysics>());
		}
		
		// Rank is 1 plus the number of cars judged ahead; finished cars are ahead of any car still
		// racing, so finishers are ranked in the order they finish.
		rank = 1;
		foreach(RollCagePhysics o in rollcages) {
			if (o != this) {
				if (o.isFinished) {
					rank ++;
				}
				else if (!isFinished) {
					// A car with a waypoint is ahead of one without; when neither has one, the car
					// with the longer clear forward raycast is treated as behind.
					if ((!lastWaypoint || !o.lastWaypoint)) {
						if (!lastWaypoint) {
							if (o.lastWaypoint) {
								rank ++;
							}
							else {
								RaycastHit h;
								RaycastHit h2;
								if (Physics.Raycast(transform.position, transform.forward, out h, 100) &&
									Physics.Raycast(o.transform.position, o.transform.forward, out h2, 100)) {
										if (h.distance > h2.distance) {
											rank ++;		
										}
								}
							}
						}
					}
					else {
						// Ahead means a higher ranking lap, then a higher last-waypoint number,
						// then a greater distance beyond that waypoint.
						if (o.curLapRank > curLapRank) {
							rank ++;
						}
						else if (o.curLapRank == curLapRank) {
							if (int.Parse(o.lastWaypoint.name.ToString().Substring(9)) > int.Parse(lastWaypoint.name.ToString().Substring(9))) {
								rank ++;
							}
							else if (int.Parse(lastWaypoint.name.ToString().Substring(9)) == int.Parse(o.lastWaypoint.name.ToString().Substring(9))) {
								if (waypointHolder != null) {
									if (Vector3.Distance(transform.position, lastWaypoint.transform.position) < Vector3.Distance(o.transform.position,o.lastWaypoint.transform.position)) {
										rank ++;
									}
								}
							}
						}
					}
				}
			}
		}
		if (networkView && networkView.isMine && !PlayerInfo.isSinglePlayer) {
			networkView.RPC("SendRank", RPCMode.Others, rank);
		}
	}
	
	/// <summary>
	/// The waypoint is found by name only when the holder is known; the other values are copied as
	/// sent.
	/// </summary>
	[RPC] void SetMyRank(int curW, int curL, float time, int lastw, int curLreal)
	{
		if (waypointHolder != null) {
			lastWaypoint = waypointHolder.FindChild("waypoint_" + lastw.ToString());
		}
		curWaypoint = curW;
		curLap = curL;
		totalTime = time;
		curLapRank = curLreal;
	}
	
	[RPC] void AddSpeedEffect(float acc, float maxs, float time)
	{
		// Each call adds a new SpeedEffect component rather than reusing an existing one.
		SpeedEffect se = this.gameObject.AddComponent<SpeedEffect>();
		se.accEffect = acc;
		se.maxSpeedEffect = maxs;
		se.timeOfEffect = time;
		se.Activate();
	}
	
	[RPC] void AddShieldEffect(float time)
	{
		ShieldEffect se = this.gameObject.AddComponent<ShieldEffect>();
		se.timeOfEffect = time;
	}	
	
	[RPC] void StartRace(bool tostart)
	{
		// Every car refreshes its rival list so ranking sees all cars present at the start.
		foreach (RollCagePhysics r in FindObjectsOfType<RollCagePhysics>()) r.GetAllRollcages();
		FindObjectOfType<RollCamera>().GetComponent<CameraAnimation>().enabled = true;
	}
	
	[RPC]void SendMissle(Vector3 position, Quaternion rotation)
	{
		GameObject m = Instantiate(Resources.Load("missle", typeof(GameObject)), position, rotation) as GameObject;
		m.SetActive(true);
	}
	
	/// <summary>
	/// Calls OnEnable on each pickup with the given index.
	/// </summary>
	[RPC]void HidePO(int powerUpIndex)
	{
		foreach(CollectPowerUp cpo in FindObjectsOfType<CollectPowerUp>()) {
			if (cpo.powerUpIndex == powerUpIndex) {
				cpo.OnEnable();
			}
		}
	}
	
	[RPC] void SendRank(int r)
	{
		rank = r;
	}
	
	/// <summary>
	/// Applies a remote finish the same way the owning peer finished locally.
	/// </summary>
	[RPC] void SendFinish(int r, float time)
	{
		totalTime = time;
		rank = r;
		isFinished = true;
		rigidbody.isKinematic = true;
		this.enabled = false;		
	}
	
	[RPC] public void Disconect()
	{
		// The host disconnects everyone and unregisters; a client closes its first connection.
		// Either way the Menu scene loads.
		if (PlayerInfo.createGame) {
			Network.Disconnect();
			MasterServer.UnregisterHost();
		}
		else {
			Debug.Log("Disconnecting: " + Network.connections[0].ipAddress + ":" + Network.connections[0].port);
			Network.CloseConnection(Network.connections[0], true);
			
		}
		Application.LoadLevel("Menu");
	}
	

	/// <summary>
	/// Set by a projectile hit and cleared by the flip sequence in FixedUpdate.
	/// </summary>
	[HideInInspector]public bool impact = false;	
	private float impactTimer = 0.15f;
}
