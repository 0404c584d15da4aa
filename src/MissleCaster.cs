/*
 * Each press of key spawns an active copy of the missle prefab at this object's position, owned by
 * this object's RollCagePhysics.
 */
using UnityEngine;
/// <summary>
/// Missle cast.
/// </summary>
public class MissleCaster : MonoBehaviour {
	public MissleEffect missle;

	public  KeyCode key=KeyCode.F;
	void Update () 
	{	
		if(Input.GetKeyDown(key)){
			GameObject m=Instantiate(missle.gameObject) as GameObject;
			m.transform.position=transform.position;
			m.GetComponent<MissleEffect>().owner=transform.GetComponent<RollCagePhysics>();
			m.SetActive(true);
		}
	}
}
