using UnityEngine;

/// <summary>
/// Changes the car's acc and maxSpeed for timeOfEffect seconds. On an effect prefab it only
/// carries the values that Caster reads.
/// </summary>
public class SpeedEffect : MonoBehaviour {
	public float accEffect;
	public float maxSpeedEffect;
	public float timeOfEffect=5;
	private RollCagePhysics rollcage;
	private float timer;
	
	public void Activate(){
		rollcage=GetComponent<RollCagePhysics>();
		rollcage.acc+=accEffect;
		rollcage.maxSpeed+=maxSpeedEffect;
	}
	
	void Update(){
		if(rollcage==null) return;
		timer+=Time.deltaTime;
		if(timer>timeOfEffect){
			RemoveFX();
		}
	}
	
	/// <summary>
	/// Takes the effect off once and destroys this component.
	/// </summary>
	public void RemoveFX(){
		if(rollcage==null) return;
		rollcage.acc-=accEffect;
		rollcage.maxSpeed-=maxSpeedEffect;
		rollcage=null;
		Destroy(this);
	}
}
