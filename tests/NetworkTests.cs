/*
 * Runs the networked flow: a host registers its race, stays listed until full and starts the race
 * once the second car exists, while a client lists free hosts, joins one and spawns at the second
 * spawn point. Each listed row shows map, players over the limit and laps. Leaving by the menu
 * button or through MultiplayerFix unlists the host.
 */
using UnityEngine;
using Xunit;
using static RaceScene;

public class NetworkTests : SceneTest
{
	/// <summary>
	/// Hand-added hosts use this game type, and the same type is queried to check that a host has
	/// left the list.
	/// </summary>
	const string GameType = "ROLLCAGE0123456789";

	/// <summary>A race scene of a network game: the player's camera with its intro shot, and the network start.</summary>
	static UIInfo NetworkRace(string scene)
	{
		// The level is loaded first so it is the loaded level's name; the network object stays
		// inactive until its spawn points exist, and the intro is added disabled so it waits for
		// the race start.
		PlayerInfo.isSinglePlayer = false;
		Application.LoadLevel(scene);
		CarPrefab(1);
		Ground();
		UIInfo ui = RaceUI();
		Intro(ui, false);
		NetworkGame game = Go("network", null, false).AddComponent<NetworkGame>();
		game.spawnPoints = new[] { Go("slot0").transform, Go("slot1").transform };
		game.spawnPoints[1].position = new Vector3(10, 0.5f, 0);
		game.gameObject.SetActive(true);
		Scene.Frame();
		return ui;
	}

	static GetHosts HostList()
	{
		GetHosts hosts = Go("hosts", null, false).AddComponent<GetHosts>();
		hosts.info = Text("row");
		hosts.joinButton = Button<JoinGame>("join").gameObject;
		hosts.joinButton.SetActive(true);
		hosts.gameObject.SetActive(true);
		// GetList plus one frame fills the rows.
		hosts.GetList();
		Scene.Frame();
		return hosts;
	}

	static string[] Rows(GetHosts hosts)
	{
		// Inactive TextMeshes are included, so each join button's empty label appears as an empty
		// string after its host's row.
		return System.Array.ConvertAll(hosts.GetComponentsInChildren<TextMesh>(true), t => t.text);
	}

	[Fact]
	public void HostRegistersListsAndStartsTheRaceWhenFull()
	{
		PlayerInfo.createGame = true;
		PlayerInfo.lapCount = 3;
		UIInfo ui = NetworkRace("Track1");
		RollCagePhysics car = ui.rollCamera.rollcage;
		Assert.True(Network.isServer);
		Assert.True(car.networkView.isMine);
		// The host sees its own game: Track1, 1 of 2 players and 3 laps.
		Assert.Equal(new[] { "Track1 | 1 / 2 | 3", "" }, Rows(HostList()));
		Network.AddPeer();
		Scene.Frame();
		// A peer fills the game, so it drops off the list, but the race waits for the second car
		// to exist before StartRace goes out.
		Assert.Equal(new[] { "No games to connect !" }, Rows(HostList()));
		Assert.DoesNotContain("StartRace", Network.sent);
		RollCagePhysics other = ((GameObject)Object.Instantiate(Resources.Load("CAR_1", typeof(GameObject)))).GetComponentInChildren<RollCagePhysics>();
		Scene.Frame();
		Assert.Contains("StartRace", Network.sent);
		Assert.True(ui.rollCamera.GetComponent<CameraAnimation>().enabled);
		Assert.Equal(2, car.rollcages.Count);
		Assert.Equal(2, other.rollcages.Count);
	}

	[Fact]
	public void HostLeavingByTheMenuButtonIsUnlisted()
	{
		PlayerInfo.createGame = true;
		PlayerInfo.maxPlayers = 3;
		NetworkRace("Track1");
		Network.AddPeer();
		Go("loading").AddComponent<LoadingScreen>().overlay = Go("overlay", null, false);
		OpenSceneButton menu = Button<OpenSceneButton>("menu");
		menu.scene = "Menu";
		Click(menu);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(new[] { "No games to connect !" }, Rows(HostList()));
	}

	[Fact]
	public void JoinListsFreeHostsAndConnectsToTheChosenOne()
	{
		HostData free = new HostData { gameType = GameType, gameName = "a_Track2", comment = "0", connectedPlayers = 1, playerLimit = 3 };
		MasterServer.AddHost(free);
		MasterServer.AddHost(new HostData { gameType = GameType, gameName = "b_Track1", comment = "2", connectedPlayers = 2, playerLimit = 3 });
		GetHosts hosts = HostList();
		hosts.GetList();
		Scene.Frame();
		// a_Track2 shows as Track2, playerLimit 3 as 2 and comment 0 as infinite laps; the free
		// host gets a join button and the full one gets none.
		Assert.Equal(new[] { "Track2 | 1 / 2 | infinite", "", "Track1 | 2 / 2 | 2" }, Rows(hosts));
		JoinGame join = hosts.GetComponentInChildren<JoinGame>();
		// Filling the host before the click makes the join fail and removes the buttons; once it
		// frees up, a fresh list lets the join load Track2 with the comment's 0 laps.
		free.connectedPlayers = 2;
		Click(join);
		Scene.Frame();
		Assert.Empty(hosts.GetComponentsInChildren<JoinGame>());
		free.connectedPlayers = 1;
		hosts.GetList();
		Click(hosts.GetComponentInChildren<JoinGame>());
		Assert.Equal("Track2", Application.loadedLevelName);
		Assert.Equal(0, PlayerInfo.lapCount);
		UIInfo ui = NetworkRace("Track2");
		Assert.Same(free, Network.connectedTo);
		// The joining player spawns at the second spawn point, x 10.
		Assert.Equal(10, ui.rollCamera.rollcage.transform.position.x, 3);
	}

	[Fact]
	public void LeavingUnregistersDisconnectsAndLoadsTheMenu()
	{
		PlayerInfo.createGame = true;
		NetworkRace("Track1");
		// Adding MultiplayerFix alone ends hosting, unlists the game and loads the menu.
		Go("leave").AddComponent<MultiplayerFix>();
		Assert.False(Network.isServer);
		MasterServer.RequestHostList(GameType);
		Assert.Empty(MasterServer.PollHostList());
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MissilesAndFinishGoOutAsRPCs()
	{
		PlayerInfo.createGame = true;
		PlayerInfo.lapCount = 1;
		RollCagePhysics car = NetworkRace("Track1").rollCamera.rollcage;
		Transform track = Track(new Vector3(0, 0, 30));
		GameObject missle = Go("missle", null, false);
		missle.AddComponent<MissleEffect>();
		Resources.Register("missle", missle);
		Caster caster = Go("slot").AddComponent<Caster>();
		caster.owner = car;
		caster.type = Caster.TypeEffect.Missle;
		// A missile cast in a network game goes out as a SendMissle RPC and still spawns locally;
		// reaching the sole waypoint on lap 1 of 1 finishes the car and sends SendFinish.
		caster.CastEffect();
		Assert.Contains("SendMissle", Network.sent);
		Assert.NotNull(Object.FindObjectOfType<MissleEffect>());
		car.waypointHolder = track;
		car.curLap = 1;
		car.transform.position = track.GetChild(0).position;
		Scene.Run(0.05f);
		Assert.True(car.isFinished);
		Assert.Contains("SendFinish", Network.sent);
	}
}
