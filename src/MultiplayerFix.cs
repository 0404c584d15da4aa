/*
 * Leaves any network session on enable, first unregistering from the master server when hosting.
 */
using UnityEngine;

public class MultiplayerFix : MonoBehaviour
{
	void OnEnable()
	{
		if (Network.isServer) {
			MasterServer.UnregisterHost();
		}
		Network.Disconnect(200);
	}

	void Update () 
	{
	
	}
}
