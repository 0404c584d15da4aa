/*
 * Exercises the race components frame by frame on cars built from CAR_1: power-up effects on
 * acceleration and top speed, input ramping from keys and touches, pickups, shields, homing
 * missiles, cameras, engine sound and the finish screen. A second class covers the car physics,
 * waypoint laps, ranking and AI. The base values these tests expect are acc 300 and maxSpeed 200,
 * and effects are checked as changes from them.
 */
using UnityEngine;
using Xunit;
using static RaceScene;

public class RaceTests : SceneTest
{
	[Fact]
	public void OwnerCasterBoostRaisesAccAndMaxSpeedForItsTime()
	{
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		GameObject effect = Go("boost", null, false);
		SpeedEffect boost = effect.AddComponent<SpeedEffect>();
		boost.accEffect = 100;
		boost.maxSpeedEffect = 50;
		boost.timeOfEffect = 1;
		Caster caster = Go("slot").AddComponent<Caster>();
		caster.owner = car;
		caster.effect = effect;
		caster.type = Caster.TypeEffect.Owner;
		Scene.Frame();
		caster.CastEffect();
		// An owner boost adds its effects to the caster's owner: 300 + 100 = 400 and 200 + 50 =
		// 250; after the 1 s effect time both return and the SpeedEffect component is removed.
		Assert.Equal(400, car.acc);
		Assert.Equal(250, car.maxSpeed);
		Scene.Run(1.2f);
		Assert.Equal(300, car.acc);
		Assert.Equal(200, car.maxSpeed);
		Assert.Null(car.GetComponent<SpeedEffect>());
	}

	[Fact]
	public void InputCtrlRampsKeysAndReadsTouchButtonsAndSlots()
	{
		UIInfo ui = RaceUI();
		PowerUps(ui, Go("missle", null, false));
		RollCagePhysics car = ui.rollCamera.rollcage = Car(new Vector3(0, 0.5f, -50));
		Scene.Frame();
		InputCtrl input = Controls(ui);
		// Held arrows ramp rather than jump: 0.1 s of up and left gives 0.3 and -0.3.
		Input.Hold(KeyCode.UpArrow);
		Input.Hold(KeyCode.LeftArrow);
		Scene.Run(0.1f);
		Assert.Equal(0.3f, car.ver, 3);
		Assert.Equal(-0.3f, car.hor, 3);
		// PCOther ignores the arrow keys, so ver falls to 0 and D pulls hor from -0.3 to -0.25 in
		// one frame.
		input.ctrl = InputCtrl.Controls.PCOther;
		Input.Hold(KeyCode.D);
		Scene.Frame();
		Assert.Equal(0, car.ver);
		Assert.Equal(-0.25f, car.hor, 3);
		input.ctrl = InputCtrl.Controls.MobileButtons;
		car.powerUp = 2;
		Scene.Frame();
		Camera eye = input.GetComponent<Camera>();
		Transform slot = ui.GetComponentInChildren<Caster>().transform;
		// Touches are projected through the input camera onto the gas and right buttons and the
		// power-up slot; the slot touch casts the held power-up 2, adding a SpeedEffect and
		// clearing powerUp, while ver and hor step from 0 and -0.25 to 0.05 and -0.15.
		Input.SetTouches(eye.WorldToScreenPoint(input.gas.position), eye.WorldToScreenPoint(input.right.position), eye.WorldToScreenPoint(slot.position));
		Scene.Frame();
		Assert.Equal(0.05f, car.ver, 3);
		Assert.Equal(-0.15f, car.hor, 3);
		Assert.NotNull(car.GetComponent<SpeedEffect>());
		Assert.Equal(0, car.powerUp);
	}

	[Fact]
	public void PickupGivesItsPowerUpWhichTheDigitKeyCasts()
	{
		UIInfo ui = RaceUI();
		PowerUps(ui, Go("missle", null, false));
		RollCagePhysics car = ui.rollCamera.rollcage = Car(new Vector3(0, 0.5f, -50));
		CollectPowerUp pickup = Pickup(2, new Vector3(0, 0, 20));
		// 1.1 s passes before the car reaches the pickup; taking it disables the collider and
		// hides the first child until the pickup returns within the next second.
		Scene.Run(1.1f);
		car.transform.position = new Vector3(0, 0.5f, 20);
		Scene.Run(0.05f);
		Assert.Equal(2, car.powerUp);
		Assert.False(pickup.collider.enabled);
		Assert.False(pickup.transform.GetChild(0).gameObject.activeSelf);
		// Alpha2 casts slot 2, which lifts acc from 300 to 500.
		Input.Hold(KeyCode.Alpha2);
		Scene.Run(0.05f);
		Assert.Equal(500, car.acc);
		Assert.Equal(0, car.powerUp);
		car.transform.position = new Vector3(0, 0.5f, -50);
		Scene.Run(1);
		Assert.True(pickup.collider.enabled);
	}

	[Fact]
	public void EnemiesAreSlowedAShieldUndoesItAndStopsAMissileThatHomesOnTheLeader()
	{
		UIInfo ui = RaceUI();
		Resources.Register("Shield", Go("Shield"));
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(0, 0, 40));
		// The missile starts on the first waypoint's axis, 11.4 before it: no step of 2.5 lands within 1 of it.
		RollCagePhysics a = ui.rollCamera.rollcage = Car(new Vector3(0, 0.5f, -3.4f)), leader = Car(new Vector3(20, 0.5f, 40));
		a.lastWaypoint = track.GetChild(0);
		leader.lastWaypoint = track.GetChild(1);
		a.GetAllRollcages();
		PowerUps powerUps = PowerUps(ui, Missle());
		Scene.Frame();
		// Power-up 2 cast by a hits the other car only: the leader's acc halves to 150 while a
		// keeps 300, and adding a shield restores 300.
		powerUps.powerups[2].GetComponent<Caster>().CastEffect(a);
		Assert.Equal(150, leader.acc);
		Assert.Equal(300, a.acc);
		leader.gameObject.AddComponent<ShieldEffect>();
		Scene.Frame();
		Assert.Equal(300, leader.acc);
		// The first missile is absorbed by the shield, which is removed without an impact; the
		// second homes on the leader, throws it above y 3 and leaves an explosion under the
		// leader's parent.
		powerUps.powerups[0].GetComponent<Caster>().CastEffect(a);
		Scene.Run(2);
		Assert.Null(leader.GetComponent<ShieldEffect>());
		Assert.False(leader.impact);
		powerUps.powerups[0].GetComponent<Caster>().CastEffect(a);
		Scene.Run(2);
		Assert.True(leader.transform.position.y > 3);
		Assert.Null(Object.FindObjectOfType<MissleEffect>());
		Assert.Contains(leader.transform.parent.GetComponentsInChildren<Transform>(), t => t.name == "explosion(Clone)");
	}

	[Fact]
	public void CamerasFollowTheCarWithSpeedBlurAndSwapUpsideDown()
	{
		UIInfo ui = RaceUI();
		RollCagePhysics car = ui.rollCamera.rollcage = Car(new Vector3(0, 0.5f, 0));
		CameraSwap swap = ui.rollCamera.GetComponentInChildren<CameraSwap>();
		swap.rollphysics = car;
		swap.swaptPos = new Vector3(0, -3, -6);
		car.gameObject.AddComponent<SpeedEffect>().accEffect = 100;
		car.GetComponent<SpeedEffect>().Activate();
		car.rigidbody.velocity = new Vector3(0, 0, 150);
		// At speed 150 with a boost the field of view widens to 73..75 degrees and motion blur is
		// on at 0.5.
		Scene.Run(0.05f);
		Camera eye = swap.GetComponent<Camera>();
		Assert.InRange(eye.fieldOfView, 73, 75);
		Assert.True(eye.GetComponent<MotionBlur>().enabled);
		Assert.Equal(0.5f, eye.GetComponent<MotionBlur>().blurAmount);
		Scene.Run(1);
		Assert.True(Vector3.Distance(ui.rollCamera.transform.position, car.transform.position) < 5);
		Assert.True(Vector3.Distance(car.transform.parent.GetComponentInChildren<RollCageImage>().transform.position, car.transform.position) < 5);
		// Turned onto its roof, the car makes the swap camera move to swaptPos and roll 180
		// degrees.
		car.transform.rotation = Quaternion.Euler(0, 0, 180);
		Scene.Run(1);
		Assert.Equal(swap.swaptPos, swap.transform.localPosition);
		Assert.Equal(180, swap.transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void IntroShotHandsBackControlAndTheMenuCameraWalksTheWaypoints()
	{
		UIInfo ui = RaceUI();
		ui.rollCamera.rollcage = Car(new Vector3(0, 0.5f, 0));
		CameraAnimation intro = Intro(ui, true);
		// While the intro plays the race camera is off; the fade text is transparent after 1 s,
		// and control and HUD return after 2 s.
		Assert.False(ui.rollCamera.enabled);
		Scene.Run(1);
		Assert.Equal(0, intro.fadeScreen.GetComponent<TextMesh>().color.a);
		Scene.Run(1);
		Assert.True(ui.rollCamera.enabled);
		Assert.True(intro.UI.activeSelf);
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(10, 0, 20), new Vector3(0, 0, 30));
		MoveCameraWaypoints fly = Go("menuCamera").AddComponent<MoveCameraWaypoints>();
		fly.waypointHolder = track;
		fly.nextW = track.GetChild(0);
		// Starting at waypoint 1, 1.5 s of flight brings the menu camera to waypoint 3.
		fly.curWaypoint = 1;
		Scene.Run(1.5f);
		Assert.Equal(3, fly.curWaypoint);
	}

	[Fact]
	public void EnginePitchFollowsSpeedAndStopsAtTheFinish()
	{
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		AudioSource engine = car.transform.parent.GetComponentInChildren<EngineSound>().audio;
		engine.Play();
		car.rigidbody.velocity = new Vector3(0, 0, 100);
		Scene.Run(0.05f);
		// A speed of 100 gives a pitch in 1.45..1.5, and finishing stops the engine within the
		// next frame.
		Assert.InRange(engine.pitch, 1.45f, 1.5f);
		car.isFinished = true;
		Scene.Frame();
		Assert.False(engine.isPlaying);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void FinishScreenShowsTimeAndScoresAWin(int rank)
	{
		UIInfo ui = RaceUI();
		Resources.Register("winsound", Go("winsound"));
		Resources.Register("losesound", Go("losesound"));
		FinishScreen slot = FinishSlot(ui, rank);
		RollCagePhysics player = ui.rollCamera.rollcage = Car(new Vector3(0, 0.5f, 0));
		player.totalTime = 65.4f;
		player.isFinished = true;
		player.enabled = false;
		player.rank = rank;
		Scene.Run(0.05f);
		// 65.4 s shows as 1:05; a win saves and reports 5000 as the best score and blanks the
		// position text, while rank 2 saves nothing and shows "2 nd".
		Assert.Equal("1:05", slot.time.text);
		Assert.True(slot.isPlayer.activeSelf);
		Assert.Equal(rank == 1 ? 5000 : 0, PlayerPrefs.GetInt("score_highest"));
		Assert.Equal(rank == 1 ? new long[] { 5000 } : new long[0], Social.reported);
		Assert.Equal(rank == 1 ? "" : "2 nd", GameObject.Find("text_position").GetComponent<UnityEngine.UI.Text>().text);
	}
}

public class PhysicsTests : SceneTest
{
	[Fact]
	public void GasSpeedsTheGroundedCarUpToItsMaxSpeedAndBrakingSlowsIt()
	{
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		car.maxSpeed = 60;
		car.ver = 1;
		// Full gas passes 5 within 0.1 s and levels off at 55..66 against maxSpeed 60 while
		// staying on the ground; full reverse brings it round to -55..-66.
		Scene.Run(0.1f);
		Assert.True(car.curSpeed > 5);
		Scene.Run(2);
		Assert.InRange(car.curSpeed, 55, 66);
		Assert.InRange(car.transform.position.y, 0.4f, 0.6f);
		Assert.True(car.CheckGround());
		car.ver = -1;
		Scene.Run(0.1f);
		Assert.True(car.curSpeed < 45);
		Scene.Run(4);
		Assert.InRange(car.curSpeed, -66, -55);
	}

	[Fact]
	public void OnTheRoofWheelsTurnFactorFlips()
	{
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		car.transform.rotation = Quaternion.Euler(0, 0, 180);
		Scene.Run(0.1f);
		// Upside down the steering factor flips to -1.
		Assert.Equal(-1, car.turnFactor);
	}

	[Fact]
	public void WaypointsCountInOrderToLapsFinishAndReset()
	{
		PlayerInfo.lapCount = 1;
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(0, 0, 30), new Vector3(0, 0, 50));
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		// Each visit is followed by a trip back to z -20 so the next waypoint is entered fresh;
		// these out-of-order visits leave curWaypoint at 3 and the lap at 1.
		foreach (int w in new[] { 2, 1, 3, 2 }) {
			car.transform.position = track.GetChild(w - 1).position;
			Scene.Run(0.05f);
			car.transform.position = new Vector3(0, 0.5f, -20);
			Scene.Run(0.05f);
		}
		Assert.Equal(3, car.curWaypoint);
		Assert.Equal(1, car.curLap);
		GameObject reset = Go("reset");
		reset.AddComponent<ResetOnEnter>();
		reset.AddComponent<BoxCollider>().isTrigger = true;
		car.transform.position = new Vector3(0, 0.5f, 0);
		Scene.Run(0.05f);
		// The reset trigger at the start returns the car to z 30, the second waypoint.
		Assert.Equal(30, car.transform.position.z, 3);
		foreach (int w in new[] { 3, 1 }) {
			car.transform.position = track.GetChild(w - 1).position;
			Scene.Run(0.05f);
		}
		// Waypoints 3 then 1 close the lap: lap 2 exceeds lapCount 1, so the car finishes and its
		// body becomes kinematic.
		Assert.Equal(2, car.curLap);
		Assert.True(car.isFinished);
		Assert.True(car.rigidbody.isKinematic);
	}

	[Fact]
	public void AIWaitsThenSteersToTheNextWaypointWithTheGasHeld()
	{
		RaceUI();
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(20, 0, 40), new Vector3(-20, 0, 60));
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		car.gameObject.AddComponent<AIcontrol>();
		// For 4.5 s the AI holds no gas; from the first waypoint the next one lies to the right
		// (1), and after turning to face +x it lies to the left (-1).
		Scene.Run(4.5f);
		Assert.Equal(0, car.ver);
		car.transform.position = track.GetChild(0).position + Vector3.up * 0.5f;
		Scene.Run(0.55f);
		Assert.Equal(1, car.ver);
		Assert.Equal(1, car.hor);
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		Scene.Frame();
		Assert.Equal(-1, car.hor);
	}

	[Fact]
	public void OnTheSameLapTheCarPastTheLaterWaypointRanksFirst()
	{
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(0, 0, 30));
		RollCagePhysics a = Car(new Vector3(0, 0.5f, 0)), b = Car(new Vector3(10, 0.5f, 0));
		a.lastWaypoint = a.waypointHolder = b.waypointHolder = track;
		a.lastWaypoint = track.GetChild(1);
		b.lastWaypoint = track.GetChild(0);
		a.GetAllRollcages();
		b.GetAllRollcages();
		Scene.Run(0.05f);
		// On the same lap, a past waypoint 2 ranks ahead of b past waypoint 1; raising b's
		// curLapRank to 2 puts b ahead, and a finished b stays ahead even with curLapRank 0.
		Assert.Equal(1, a.rank);
		Assert.Equal(2, b.rank);
		b.curLapRank = 2;
		Scene.Run(0.05f);
		Assert.Equal(2, a.rank);
		b.curLapRank = 0;
		b.isFinished = true;
		b.enabled = false;
		Scene.Run(0.05f);
		Assert.Equal(2, a.rank);
	}

	[Fact]
	public void EndlessRaceNeverFinishesAndCrossingTheLineBackwardDropsTheRankingLap()
	{
		PlayerInfo.lapCount = 0;
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(0, 0, 30), new Vector3(0, 0, 50));
		RollCagePhysics car = Car(new Vector3(0, 0.5f, -20));
		foreach (int w in new[] { 1, 2, 3, 1, 3 }) {
			car.transform.position = track.GetChild(w - 1).position;
			Scene.Run(0.05f);
		}
		// With lapCount 0, passing 1, 2, 3, 1 starts lap 2 without finishing, and going back over
		// the line to 3 drops the ranking lap to 1 while curLap stays 2.
		Assert.Equal(2, car.curLap);
		Assert.Equal(1, car.curLapRank);
		Assert.False(car.isFinished);
	}

	[Fact]
	public void AIOnTheWrongWayIsResetAndCastsPowerUps()
	{
		UIInfo ui = RaceUI();
		PowerUps powerUps = PowerUps(ui, Go("missle", null, false));
		// Only the power-up at index 1 is kept, both in the array and among the slot children, so
		// the AI can cast nothing else.
		powerUps.powerups = new[] { powerUps.powerups[1] };
		Object.Destroy(powerUps.transform.GetChild(0).gameObject);
		Object.Destroy(powerUps.transform.GetChild(2).gameObject);
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(0, 0, 60));
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		car.gameObject.AddComponent<AIcontrol>().castTime = new Vector2(0.5f, 0.6f);
		car.lastWaypoint = car.waypointHolder = track;
		car.lastWaypoint = track.GetChild(0);
		car.transform.rotation = Quaternion.Euler(0, 180, 0);
		Scene.Run(1.5f);
		// Facing backwards, the AI is reset within 1.5 s to its last waypoint at z 10, facing
		// forward; with castTime 0.5..0.6 it has cast the speed power-up by 6 s.
		Assert.Equal(10, car.transform.position.z, 3);
		Assert.Equal(0, car.transform.eulerAngles.y, 3);
		Scene.Run(4.5f);
		Assert.NotNull(car.GetComponent<SpeedEffect>());
	}
}
