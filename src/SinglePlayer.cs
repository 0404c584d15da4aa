/*
 * Clicking marks the session as single-player, not game creation.
 */
using UnityEngine;

public class SinglePlayer : MonoBehaviour {

	void OnMouseDown () {
		PlayerInfo.createGame = false;
		PlayerInfo.isSinglePlayer = true;
	}
}
