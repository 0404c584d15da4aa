/*
 * Drives the menu components through simulated clicks and frames, then checks the stored
 * preferences, PlayerInfo flags and object states they leave. Unlocking spends the stored score
 * and enables the button's collider, scene buttons show the loading overlay before loading, and
 * selection buttons copy their values into PlayerInfo or the start button. Button<T> leaves each
 * object inactive, so fields are wired before SetActive(true) runs start-up.
 */
using UnityEngine;
using Xunit;
using static RaceScene;

public class MenuTests : SceneTest
{
	/// <summary>A locked car button with its SetUnlock child and the unlock panel.</summary>
	static SetUnlock LockedCar(out UnlockCar unlock, out GameObject notEnough)
	{
		SelectCarButton car = Button<SelectCarButton>("car");
		car.value = 1;
		car.rollcage = CarPrefab(1);
		Text("Unlock", car.transform);
		SetUnlock set = Go("unlock", car.transform).AddComponent<SetUnlock>();
		set.unlockScreen = Go("unlockScreen", null, false);
		unlock = Go("unlockCar", set.unlockScreen.transform).AddComponent<UnlockCar>();
		unlock.notEnough = notEnough = Go("notEnough", set.unlockScreen.transform, false);
		set.unlock = unlock;
		car.gameObject.SetActive(true);
		return set;
	}

	[Fact]
	public void UnlockingACarWithEnoughScoreSpendsItAndUnlocksTheButton()
	{
		PlayerPrefs.SetInt("score", 20000);
		SetUnlock set = LockedCar(out UnlockCar unlock, out GameObject notEnough);
		// A locked car's collider starts off, so the car can't be chosen until the purchase
		// enables it.
		Assert.False(set.transform.parent.collider.enabled);
		Click(set);
		Click(unlock);
		Scene.Frame();
		// 20000 falling to 5000 means car 1 costs 15000, and the UnlockCar1 key records the
		// purchase.
		Assert.Equal(5000, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockCar1"));
		Assert.True(set.transform.parent.GetComponent<SelectCarButton>().unlocked);
		Assert.True(set.transform.parent.collider.enabled);
		Assert.False(notEnough.activeSelf);
	}

	[Fact]
	public void UnlockingACarWithTooLittleScoreShowsNotEnough()
	{
		PlayerPrefs.SetInt("score", 100);
		SetUnlock set = LockedCar(out UnlockCar unlock, out GameObject notEnough);
		Click(set);
		// With 100 the price can't be met: one click on SetUnlock shows notEnough, and neither the
		// score nor UnlockCar1 changes.
		Scene.Frame();
		Assert.True(notEnough.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("score"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockCar1"));
	}

	[Fact]
	public void UnlockingATrackSpendsTheTrackPrice()
	{
		PlayerPrefs.SetInt("score", 60000);
		SelectTrackButton track = Button<SelectTrackButton>("track");
		track.valueTrack = 1;
		SetUnlock set = Go("unlock", track.transform).AddComponent<SetUnlock>();
		set.unlockScreen = Go("unlockScreen", null, false);
		set.unlockT = Go("unlockTrack", set.unlockScreen.transform).AddComponent<UnlockTrack>();
		track.gameObject.SetActive(true);
		Click(set);
		Click(set.unlockT);
		Scene.Frame();
		// 60000 falling to 10000 means track 1 costs 50000.
		Assert.Equal(10000, PlayerPrefs.GetInt("score"));
		Assert.True(track.collider.enabled);
	}

	[Fact]
	public void OpenSceneButtonShowsLoadingAndLoadsItsScene()
	{
		LoadingScreen loading = Go("loading").AddComponent<LoadingScreen>();
		loading.overlay = Go("overlay", loading.transform, false);
		OpenSceneButton open = Button<OpenSceneButton>("start");
		open.scene = "Track1";
		open.gameObject.SetActive(true);
		Click(open);
		// The overlay and the level load happen within the click, with no frame run, and the
		// button object is destroyed, which Unity's object bool reports as false.
		Assert.True(loading.overlay.activeSelf);
		Assert.Equal("Track1", Application.loadedLevelName);
		Assert.False(open);
		Network.Connect(new HostData { connectedPlayers = 1, playerLimit = 3 });
		open = Button<OpenSceneButton>("menu");
		open.scene = "Menu";
		// As a client of a host with 1 of 3 players, the menu button clears the connections and
		// the loaded level stays Track1.
		Click(open);
		Assert.Empty(Network.connections);
		Assert.Equal("Track1", Application.loadedLevelName);
	}

	[Fact]
	public void ChoosingACarShowsItsStatsSetsTheSkinAndEnablesStart()
	{
		PlayerPrefs.SetInt("UnlockCar2", 1);
		SelectCarButton car = Button<SelectCarButton>("car");
		car.value = 2;
		car.isFirstPlayer = false;
		car.rollcage = CarPrefab(1);
		car.marker = Go("marker").transform;
		car.offset = new Vector3(0, 2, 0);
		Text("stats", Go("hand", car.transform).transform);
		Text("Unlock", car.transform);
		CheckIfChoosenCar start = Button<CheckIfChoosenCar>("start");
		start.check = car.marker;
		car.gameObject.SetActive(true);
		start.gameObject.SetActive(true);
		Scene.Frame();
		// The start button stays off until a car is chosen; the UnlockCar2 key makes car 2
		// unlocked, so its stats read 220 and its Unlock label is no longer found as an active
		// object.
		Assert.False(start.collider.enabled);
		Assert.Equal("220", GameObject.Find("stats").GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("Unlock"));
		Click(car);
		Scene.Frame();
		// isFirstPlayer false routes the choice to player2skin, and the marker moves to the car's
		// offset.
		Assert.Equal(2, PlayerInfo.player2skin);
		Assert.Equal(new Vector3(0, 2, 0), car.marker.localPosition);
		Assert.True(start.collider.enabled);
	}

	[Fact]
	public void OnlyUnlockedTracksCanBeChosenForTheStartButton()
	{
		OpenSceneButton start = Button<OpenSceneButton>("start");
		SelectTrackButton[] tracks = new SelectTrackButton[2];
		for (int i = 0; i < 2; i++) {
			tracks[i] = Button<SelectTrackButton>("track" + i);
			tracks[i].valueTrack = i;
			tracks[i].value = "Track" + i;
			tracks[i].marker = Go("marker").transform;
			tracks[i].startbutton = start;
			tracks[i].gameObject.SetActive(true);
		}
		// Track 0 is open without any stored key while track 1 stays locked; choosing a track
		// copies its value into the start button's scene.
		Assert.True(tracks[0].collider.enabled);
		Assert.False(tracks[1].collider.enabled);
		Click(tracks[0]);
		Assert.Equal("Track0", start.scene);
	}

	[Fact]
	public void PlayersCounterCyclesAndGameModeButtonsSetTheFlags()
	{
		PlayersCounterButton players = Button<PlayersCounterButton>("players");
		players.counters = new[] { 2, 3 };
		players.gameObject.SetActive(true);
		// With counters {2, 3} the first click moves to 3, the value survives a deactivate and
		// reactivate, and the next click wraps back to 2 and updates the label.
		Click(players);
		players.gameObject.SetActive(false);
		players.gameObject.SetActive(true);
		Assert.Equal(3, PlayerInfo.maxPlayers);
		Click(players);
		Assert.Equal("Players: 2", players.GetComponent<TextMesh>().text);
		Assert.Equal(2, PlayerInfo.maxPlayers);
		Click(Go("create").AddComponent<CreateGame>());
		Assert.True(PlayerInfo.createGame);
		Assert.False(PlayerInfo.isSinglePlayer);
		Click(Go("single").AddComponent<SinglePlayer>());
		Assert.False(PlayerInfo.createGame);
		Assert.True(PlayerInfo.isSinglePlayer);
	}

	[Fact]
	public void ShowHideButtonSwapsPanelsAfterItsSoundAndBackUndoesIt()
	{
		GameObject menu = Go("menu"), panel = Go("panel", null, false);
		ShowHideButton open = Button<ShowHideButton>("open", menu.transform);
		open.show = new[] { panel };
		open.hide = new[] { menu };
		open.createBackButton = true;
		open.gameObject.SetActive(true);
		Click(open);
		// At 0.2 s the swap hasn't happened and by 0.4 s it has, so the panels change only after a
		// delay for the click sound.
		Scene.Run(0.2f);
		Assert.False(panel.activeSelf);
		Scene.Run(0.2f);
		Assert.True(panel.activeSelf);
		Assert.False(menu.activeSelf);
		// createBackButton adds a child named Back to the shown panel; clicking it reverses both
		// lists within 0.4 s.
		Click(panel.transform.FindChild("Back"));
		Scene.Run(0.4f);
		Assert.True(menu.activeSelf);
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void FeedbackOpensAMailtoLinkWithTheDevice()
	{
		iPhoneSettings.generation = iPhoneGeneration.iPhone6;
		Click(Go("feedback").AddComponent<SendFeed>());
		// The link must be escaped, with no raw spaces or newlines, and unescaping it gives back
		// the device and OS lines.
		Assert.StartsWith("mailto:", Application.openedURL);
		Assert.DoesNotContain(" ", Application.openedURL);
		Assert.DoesNotContain("\n", Application.openedURL);
		Assert.Contains("Device: iPhone6\niOS Version: iPhone OS 8.1", System.Uri.UnescapeDataString(Application.openedURL));
	}

	[Fact]
	public void ShareButtonsPostTheStoredScoreAndHideOnAndroid()
	{
		PlayerPrefs.SetInt("score", 1234);
		FacebookButton share = Go("share").AddComponent<FacebookButton>();
		UIOver over = Go("UIOver").AddComponent<UIOver>();
		Scene.Frame();
		Click(share);
		Assert.StartsWith("Just scored 1234 ", (string)FacebookCombo.lastShared["name"]);
		object link = FacebookCombo.lastShared["link"];
		FacebookCombo.lastShared = null;
		// lastShared is cleared first so the check sees a fresh post; the brag path puts the score
		// text in description instead of name and reuses the share link.
		over.ButtonBrag();
		Assert.StartsWith("Just scored 1234 ", (string)FacebookCombo.lastShared["description"]);
		Assert.Equal(link, FacebookCombo.lastShared["link"]);
		// On Android a new share button deactivates itself, and UIOver hides button_brag once it
		// is enabled again.
		Application.platform = RuntimePlatform.Android;
		GameObject brag = Go("button_brag");
		Assert.False(Go("share2").AddComponent<FacebookButton>().gameObject.activeSelf);
		over.gameObject.SetActive(false);
		over.gameObject.SetActive(true);
		Assert.False(brag.activeSelf);
	}
}
