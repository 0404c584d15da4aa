using UnityEngine;
using Xunit;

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
