// Stand-in for Unity's legacy networking and its master server (servers, not rebuilt): a single process,
// no address is dialled. Members marked "Host-side" are not Unity's: they play the other peers.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, OthersBuffered, All }
	public enum NetworkDisconnection { LostConnection, Disconnected }

	public struct NetworkPlayer
	{
		internal int index;
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return 25000; } }
		/// <summary>The player's number: 0 for the server.</summary>
		public override string ToString() { return index.ToString(); }
	}

	public class HostData
	{
		public string gameType, gameName, comment;
		public int connectedPlayers, playerLimit;
	}

	public class NetworkView : Behaviour
	{
		/// <summary>True for views this peer instantiated; settable by the host for a remote car.</summary>
		public bool isMine;

		/// <summary>All calls the method here now; what goes to other peers is recorded in Network.sent.</summary>
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.All) Scene.Send(gameObject, name, args);
			if (mode != RPCMode.Server) Network.sent.Add(name);
		}
	}

	public static class Network
	{
		static List<NetworkPlayer> peers = new List<NetworkPlayer>();
		internal static int maxConnections;
		/// <summary>Host-side: the names of the RPCs sent to other peers.</summary>
		public static List<string> sent = new List<string>();
		/// <summary>Host-side: the host this peer connected to.</summary>
		public static HostData connectedTo;

		public static bool isServer { get; private set; }
		public static NetworkPlayer player { get; private set; }
		public static NetworkPlayer[] connections { get { return peers.ToArray(); } }

		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			isServer = true;
			maxConnections = connections;
			player = new NetworkPlayer();
			Broadcast("OnServerInitialized");
		}

		public static void Connect(HostData host)
		{
			connectedTo = host;
			player = new NetworkPlayer { index = host.connectedPlayers };
			peers.Add(new NetworkPlayer());
			host.connectedPlayers++;
			Broadcast("OnConnectedToServer");
		}

		public static void Disconnect(int timeout = 200)
		{
			bool connected = isServer || peers.Count > 0;
			isServer = false;
			peers.Clear();
			if (connected) Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
		{
			peers.Remove(target);
			if (!isServer && peers.Count == 0) Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		/// <summary>The clone's network views are this peer's.</summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			return Scene.Clone((GameObject)prefab, position, rotation, g => {
				foreach (NetworkView v in g.GetComponentsInChildren<NetworkView>(true)) v.isMine = true;
			});
		}

		/// <summary>Host-side: another peer joins this server.</summary>
		public static void AddPeer()
		{
			NetworkPlayer p = new NetworkPlayer { index = peers.Count + 1 };
			peers.Add(p);
			MasterServer.Refresh();
			Broadcast("OnPlayerConnected", p);
		}

		static void Broadcast(string message, params object[] args)
		{
			foreach (GameObject g in Scene.objects.ToArray()) if (g.activeInHierarchy) g.SendMessage(message, args);
		}

		internal static void Clear()
		{
			peers.Clear();
			isServer = false;
			connectedTo = null;
			sent.Clear();
			MasterServer.Clear();
		}
	}

	public static class MasterServer
	{
		static List<HostData> hosts = new List<HostData>();
		static HostData mine;
		static HostData[] polled = new HostData[0];

		/// <summary>Registering again updates this server's entry.</summary>
		public static void RegisterHost(string gameType, string gameName, string comment)
		{
			if (mine == null) hosts.Add(mine = new HostData());
			mine.gameType = gameType;
			mine.gameName = gameName;
			mine.comment = comment;
			Refresh();
		}

		public static void UnregisterHost()
		{
			hosts.Remove(mine);
			mine = null;
		}

		public static void RequestHostList(string gameType) { polled = hosts.FindAll(h => h.gameType == gameType).ToArray(); }
		public static HostData[] PollHostList() { return polled; }
		public static void ClearHostList() { polled = new HostData[0]; }

		/// <summary>Host-side: another peer's game.</summary>
		public static void AddHost(HostData host) { hosts.Add(host); }

		internal static void Refresh()
		{
			if (mine == null) return;
			mine.playerLimit = Network.maxConnections + 1;
			mine.connectedPlayers = Network.connections.Length + 1;
		}

		internal static void Clear()
		{
			hosts.Clear();
			mine = null;
			polled = new HostData[0];
		}
	}
}
