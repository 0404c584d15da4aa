/*
 * Parents a Shield prefab from Resources to the last active body in bodiesV. It keeps the shield
 * for timeOfEffect seconds, removing any SpeedEffect whose acceleration and max-speed effects are
 * both negative.
 */
using UnityEngine;

public class ShieldEffect : MonoBehaviour {
	private float timer;
	public float timeOfEffect = 5;
	private GameObject effect;

	void OnEnable(){
		Transform carObj = transform.GetComponent<RollCagePhysics>().bodiesV[0].transform;
		effect = Instantiate(Resources.Load("Shield", typeof(GameObject))) as GameObject;

		foreach (GameObject go in transform.GetComponent<RollCagePhysics>().bodiesV) {
			// Falls back to the first body when none is active.
			if(go.activeSelf) carObj = go.transform;
		}
		effect.transform.parent = carObj.transform;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localEulerAngles = Vector3.zero;
	}
	
	void Update () {

		if(timer > timeOfEffect){
			Deactivate ();
		}
		else{
		timer += Time.deltaTime;
		}
		SpeedEffect[] se= transform.GetComponents<SpeedEffect>();

		foreach (SpeedEffect e in se) {
			if(e.accEffect < 0 && e.maxSpeedEffect < 0){e.RemoveFX ();}
		} 
	}
	
	public void Deactivate(){

		Destroy (effect);
		// Removes only this component, so a later shield adds a fresh one with its timer at zero.
		Destroy (this);
	}
}
