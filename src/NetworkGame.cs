using UnityEngine;

/// <summary>
/// Starts the network game of a race scene: the host opens a server and registers it with the
/// master server, a client connects to the host chosen in the menu. Each peer makes its own car
/// at its own spawn slot, and the host starts the race once the cars of all the players are in.
/// </summary>
public class NetworkGame : MonoBehaviour {
	public string gameName="game";
	public Transform[] spawnPoints;
	private RollCagePhysics car;
	private bool full;
	
	void Start(){
		if(PlayerInfo.isSinglePlayer) return;
		if(PlayerInfo.createGame){
			// GetHosts shows playerLimit-1 seats, so the limit is maxPlayers+1.
			Network.InitializeServer(PlayerInfo.maxPlayers,25000,false);
		}else{
			Network.Connect(PlayerInfo.element);
		}
	}
	
	void OnServerInitialized(){
		Register(PlayerInfo.lapCount.ToString());
		CreateCar();
	}
	
	void OnConnectedToServer(){
		CreateCar();
	}
	
	void OnPlayerConnected(NetworkPlayer player){
		// The host counts as one of the players.
		if(Network.connections.Length+1>=PlayerInfo.maxPlayers){
			Register("closed");
			full=true;
		}
	}
	
	// A peer's car reaches the host after that peer's OnPlayerConnected.
	void Update(){
		if(full && FindObjectsOfType<RollCagePhysics>().Length>=PlayerInfo.maxPlayers){
			full=false;
			car.networkView.RPC("StartRace",RPCMode.All,true);
		}
	}
	
	void OnDisconnectedFromServer(NetworkDisconnection info){
		if(PlayerInfo.createGame) MasterServer.UnregisterHost();
		Application.LoadLevel("Menu");
	}
	
	void Register(string comment){
		MasterServer.RegisterHost("ROLLCAGE0123456789",gameName+"_"+Application.loadedLevelName,comment);
	}
	
	void CreateCar(){
		Transform spawn=spawnPoints[int.Parse(Network.player.ToString())];
		GameObject A=Network.Instantiate(Resources.Load("CAR_"+(PlayerInfo.player1skin+1),typeof(GameObject)),spawn.position,spawn.rotation,0) as GameObject;
		car=A.GetComponentInChildren<RollCagePhysics>();
	}
}
