/*
 * Spawns one car at this spawner's position and rotation if index is within PlayerInfo.maxPlayers.
 * The car is either a random AI car or the chosen skin for a human player, and a human car is
 * handed to the camera.
 */
using UnityEngine;

public class CreateCar : MonoBehaviour 
{
	public RollCamera rollCamera;
	public bool isAI = true;
	public int index = 1;
	public float randomTurnFactorAI = 1;

	// Use this for initialization
	void Start () 
	{
		if (index <= PlayerInfo.maxPlayers) 
		{
			GameObject A;
			if (isAI) 
			{
				// Integer Random.Range excludes 4, so this loads CAR_1 to CAR_3.
				A = Instantiate (Resources.Load ("CAR_" + Random.Range (1, 4), typeof (GameObject))) as GameObject;
				A.GetComponentInChildren<RollCagePhysics>().gameObject.AddComponent<AIcontrol> ().index = index;
				A.GetComponentInChildren<AIcontrol> ().randomTurnFactor = randomTurnFactorAI;
			} else 
			{
				// Skins are zero-based, so skin 0 loads CAR_1. Any index other than 1 uses player
				// 2's skin.
				if (index == 1) A = Instantiate (Resources.Load ("CAR_" + (PlayerInfo.player1skin + 1), typeof (GameObject))) as GameObject;
				else A = Instantiate (Resources.Load ("CAR_" + (PlayerInfo.player2skin + 1), typeof (GameObject))) as GameObject;
				
				if (rollCamera != null) 
				{
					rollCamera.rollcage = A.GetComponentInChildren< RollCagePhysics>();
					rollCamera.GetComponentInChildren<CameraSwap>().rollphysics = A.GetComponentInChildren< RollCagePhysics>();
				}
			}
			A.transform.position = transform.position;
			A.transform.rotation = transform.rotation;
			// Every car ranks against all cars made so far, including this one.
			foreach (RollCagePhysics r in FindObjectsOfType<RollCagePhysics>()) r.GetAllRollcages();
		}
	}
}
