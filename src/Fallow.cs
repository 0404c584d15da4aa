/*
 * Each frame, places this child of the car higher and tilts it forward in proportion to the
 * parent's turnFactor, rewriting the transform only when the position differs.
 */
using UnityEngine;

public class Fallow : MonoBehaviour {
	private RollCagePhysics roll;
	void Start () {
		roll=transform.parent.GetComponent<RollCagePhysics>();
	}
	
	void Update () {
		if(transform.localPosition!=new Vector3(0,roll.turnFactor*2.5f,-3.2f)){
			transform.localPosition=new Vector3(0,roll.turnFactor*2.5f,-3.2f);
			transform.localEulerAngles=new Vector3(roll.turnFactor*20.0f,0,0);
		}

	}
}
