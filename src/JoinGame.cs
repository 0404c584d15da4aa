/*
 * One join button per listed host. A click with a free slot stores the host, lap count and
 * multiplayer flags in PlayerInfo and loads the host's scene. Otherwise it asks GetHosts to
 * rebuild the list.
 */
using UnityEngine;

/// <summary>
/// Join game.
/// </summary>

public class JoinGame : MonoBehaviour {
	public HostData element;
	public string scene;
	public int laps=2;
	
	void OnMouseDown(){
		if(element.connectedPlayers<element.playerLimit-1){
			PlayerInfo.createGame=false;
			PlayerInfo.element=element;
			PlayerInfo.lapCount=laps;
			PlayerInfo.isSinglePlayer=false;
			
			audio.Play();
			
			Application.LoadLevel(scene);
		}else{
			transform.root.GetComponentInChildren<GetHosts>().GetList();	
		}
	}
}
