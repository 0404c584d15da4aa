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
		Assert.Equal(400, car.acc);
		Assert.Equal(250, car.maxSpeed);
		Scene.Run(1.2f);
		Assert.Equal(300, car.acc);
		Assert.Equal(200, car.maxSpeed);
		Assert.Null(car.GetComponent<SpeedEffect>());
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
		Scene.Run(0.1f);
		Assert.True(car.curSpeed > 5);
		Scene.Run(2);
		Assert.InRange(car.curSpeed, 55, 66);
		Assert.InRange(car.transform.position.y, 0.4f, 0.6f);
		Assert.True(car.CheckGround());
		car.ver = -1;
		Scene.Run(0.1f);
		Assert.True(car.curSpeed < 45);
	}

	[Fact]
	public void OnTheRoofWheelsTurnFactorFlips()
	{
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		car.transform.rotation = Quaternion.Euler(0, 0, 180);
		Scene.Run(0.1f);
		Assert.Equal(-1, car.turnFactor);
	}

	[Fact]
	public void WaypointsCountInOrderToLapsFinishAndReset()
	{
		PlayerInfo.lapCount = 1;
		Transform track = Track(new Vector3(0, 0, 10), new Vector3(0, 0, 30), new Vector3(0, 0, 50));
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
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
		Assert.Equal(30, car.transform.position.z, 3);
		foreach (int w in new[] { 3, 1 }) {
			car.transform.position = track.GetChild(w - 1).position;
			Scene.Run(0.05f);
		}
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
		Assert.Equal(1, a.rank);
		Assert.Equal(2, b.rank);
	}
}
