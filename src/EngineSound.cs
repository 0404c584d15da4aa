/*
 * Raises this engine audio's pitch from 1 toward 2 as the car's absolute speed nears maxSpeed, and
 * stops the AudioSources under the root once the car finishes.
 */
using UnityEngine;

public class EngineSound : MonoBehaviour {
	private RollCagePhysics rollcage;
	void Start () {
		rollcage=transform.root.GetComponentInChildren<RollCagePhysics>();
	}
	
	void Update () {
		audio.pitch=1+(Mathf.Abs(rollcage.curSpeed)/rollcage.maxSpeed);

		if(rollcage.isFinished){
			foreach(AudioSource a in transform.root.GetComponentsInChildren<AudioSource>()){
				a.Stop();	
			}
		}
	}
}
