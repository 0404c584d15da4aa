/*
 * Exercises the race game's scripts inside the stub scene. Each test builds objects with the
 * RaceScene helpers (cars, buttons, plain game objects), drives the frame loop with Scene.Frame or
 * Scene.Run, and then checks the scripts' fields, labels and audio sources. Clicks go through the
 * helper Click, and frames must run after setup so that Start and Update reach the new objects.
 */
using UnityEngine;
using Xunit;
using static RaceScene;

public class JoinTests : SceneTest
{
	static RollCagePhysics[] SpawnTwo(UIInfo ui)
	{
		// Makes car prefabs 1 to 3, then spawns cars with indices 1 to 3 at x = 10, 20 and 30. The
		// flag is false only for index 1, and 0.1 s of frames lets the spawned scripts start.
		for (int n = 1; n <= 3; n++) CarPrefab(n);
		PlayerInfo.player1skin = 2;
		Ground();
		for (int i = 1; i <= 3; i++) Spawn(ui, i, i > 1, new Vector3(i * 10, 0.5f, 0));
		Scene.Run(0.1f);
		return Object.FindObjectsOfType<RollCagePhysics>();
	}

	[Fact]
	public void SpawnedCarsRankAgainstEachOtherAndUIInfoShowsThePlayersRank()
	{
		UIInfo ui = RaceUI();
		RollCagePhysics[] cars = SpawnTwo(ui);
		// Each car must list exactly two rollcages in its ranking.
		Assert.All(cars, c => Assert.Equal(2, c.rollcages.Count));
		RollCagePhysics player = ui.rollcage;
		Assert.Same(ui.rollCamera.rollcage, player);
		Assert.Same(player, ui.rollCamera.GetComponentInChildren<CameraSwap>().rollphysics);
		// The player car is the clone of prefab 3, which matches player1skin = 2 set in SpawnTwo.
		Assert.Equal("CAR_3(Clone)", player.transform.root.name);
		Assert.NotNull(System.Array.Find(cars, c => c != player).GetComponent<AIcontrol>());
		// Points the player at a waypoint of a track placed 50 units ahead, so after another 0.1 s
		// the player ranks 1 and the other car 2.
		player.lastWaypoint = player.waypointHolder = Track(new Vector3(0, 0, 50)).GetChild(0);
		Scene.Run(0.1f);
		Assert.Equal(1, player.rank);
		Assert.Equal(2, System.Array.Find(cars, c => c != player).rank);
		Assert.Equal("1", ui.rank.text);
		// The rank label shows the number, and its first child shows the ordinal suffix, here "st"
		// for 1.
		Assert.Equal("st", ui.rank.transform.GetChild(0).GetComponent<TextMesh>().text);
		// About 0.2 s of frames have run since the spawn, so the player's race time is above 0.1.
		Assert.True(player.totalTime > 0.1f);
	}

	[Fact]
	public void ChosenControlSchemeReachesInputCtrl()
	{
		SelectControlButton choose = Button<SelectControlButton>("tilt");
		choose.marker = Go("marker").transform;
		choose.control = InputCtrl.Controls.MobileAccelerator;
		choose.gameObject.SetActive(true);
		Click(choose);
		UIInfo ui = RaceUI();
		GameObject eye = Go("uiCamera", ui.transform, false);
		InputCtrl input = eye.AddComponent<InputCtrl>();
		eye.AddComponent<Camera>();
		input.left = Go("control-left", eye.transform).transform;
		input.right = Go("control-right", eye.transform).transform;
		input.powerups = Go("PoverUpButtons", eye.transform).transform;
		ui.rollcage = Car(new Vector3(0, 0.5f, 0));
		Scene.Frame();
		// The camera object is switched on only after a first frame, and the tilt is set before
		// the second frame reads it.
		eye.SetActive(true);
		Input.acceleration = new Vector3(0.3f, 0, 0);
		Scene.Frame();
		Assert.Equal(InputCtrl.Controls.MobileAccelerator, input.ctrl);
		Assert.False(input.left.gameObject.activeSelf);
		Assert.False(input.right.gameObject.activeSelf);
		// A tilt of 0.3 on x is expected to reach the car's steering as 0.6, compared to three
		// decimals.
		Assert.Equal(0.6f, ui.rollcage.hor, 3);
	}

	[Fact]
	public void SoundAndMusicSwitchesMuteTheirSources()
	{
		GameObject music = Go("music");
		music.AddComponent<AudioSource>();
		music.AddComponent<GetAllSounds>();
		SetSound sound = Button<SetSound>("sound");
		SetMusic musicSwitch = Button<SetMusic>("musicSwitch");
		sound.gameObject.SetActive(true);
		musicSwitch.gameObject.SetActive(true);
		Click(sound);
		Scene.Frame();
		Assert.Equal("Sound: Off", sound.GetComponent<TextMesh>().text);
		Assert.True(sound.audio.mute);
		Assert.False(music.GetComponent<AudioSource>().mute);
		// The second click on sound turns it back on, so only the music source is muted
		// afterwards.
		Click(sound);
		Click(musicSwitch);
		Scene.Frame();
		Assert.Equal("Music: Off", musicSwitch.GetComponent<TextMesh>().text);
		Assert.False(sound.audio.mute);
		Assert.True(music.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void FallowMovesToItsPlaceWhenTheCarTurnsOver()
	{
		RollCagePhysics car = Car(new Vector3(0, 0.5f, 0));
		Transform follower = Go("fallow", car.transform).transform;
		follower.gameObject.AddComponent<Fallow>();
		// Turning the car upside down (180° about z) must move the follower to its fixed offset
		// below and behind the car.
		car.transform.rotation = Quaternion.Euler(0, 0, 180);
		Scene.Run(0.1f);
		Assert.Equal(new Vector3(0, -2.5f, -3.2f), follower.localPosition);
	}

	[Theory]
	[InlineData("iPhone7,2", iPhoneGeneration.iPhone6, true)]
	[InlineData("iPad5,3", iPhoneGeneration.iPadAir2, true)]
	[InlineData("iPhone5,1", iPhoneGeneration.iPhone5, false)]
	public void HideIfIpadKeepsTheObjectOnIpadAndIphone6Only(string model, iPhoneGeneration generation, bool kept)
	{
		// Both the model string and the generation are set, so that HideIfIpad can check either
		// one. The iPad Air 2 and iPhone 6 rows keep the object, and the iPhone 5 row hides it.
		SystemInfo.deviceModel = model;
		iPhoneSettings.generation = generation;
		GameObject g = Go("button");
		g.AddComponent<HideIfIpad>();
		Scene.Frame();
		Assert.Equal(kept, g.activeSelf);
	}

	[Fact]
	public void LapsCounterKeepsValueAndLabelTogetherAfterHideAndShow()
	{
		LapsCounterButton laps = Button<LapsCounterButton>("laps");
		// With counters {2, 3, 0}, two clicks reach the third entry, 0, which the label shows as
		// "infinite".
		laps.counters = new[] { 2, 3, 0 };
		laps.gameObject.SetActive(true);
		Click(laps);
		Click(laps);
		Assert.Equal("Laps: infinite", laps.GetComponent<TextMesh>().text);
		laps.gameObject.SetActive(false);
		laps.gameObject.SetActive(true);
		// After a hide and show, the stored lap count must still be the 0 that the label shows.
		Assert.Equal(0, PlayerInfo.lapCount);
	}
}
