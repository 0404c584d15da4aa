/*
 * On click, marks that a multiplayer game should be created.
 */
using UnityEngine;

public class CreateGame : MonoBehaviour {

	void OnMouseDown () 
	{
		PlayerInfo.createGame = true;
		PlayerInfo.isSinglePlayer = false;
	}
}
