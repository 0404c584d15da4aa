using UnityEngine;
using Xunit;
using static RaceScene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Clears the scene and the settings before each test; builds through the example's RaceScene.</summary>
public class SceneTest
{
	public SceneTest()
	{
		Scene.Clear();
		PlayerInfo.isSinglePlayer = true;
		PlayerInfo.createGame = false;
		PlayerInfo.lapCount = 2;
		PlayerInfo.maxPlayers = 2;
		PlayerInfo.sound = PlayerInfo.music = true;
		PlayerInfo.control = InputCtrl.Controls.PCArrows;
		PlayerInfo.player1skin = PlayerInfo.player2skin = 0;
	}

	public static void Click(Component c) { c.gameObject.SendMessage("OnMouseDown"); }

	/// <summary>A button as the menu holds it: text, collider and click sound.</summary>
	public static T Button<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject g = Go(name, parent, false);
		g.AddComponent<TextMesh>();
		g.AddComponent<BoxCollider>();
		g.AddComponent<AudioSource>();
		return g.AddComponent<T>();
	}

	/// <summary>The intro shot on the race camera, wired while the camera is off.</summary>
	public static CameraAnimation Intro(UIInfo ui, bool enabled)
	{
		GameObject cam = ui.rollCamera.gameObject;
		cam.SetActive(false);
		CameraAnimation intro = cam.AddComponent<CameraAnimation>();
		intro.enabled = enabled;
		intro.fadeScreen = Text("fade", cam.transform).gameObject;
		intro.UI = Go("hud", null, false);
		cam.transform.GetChild(0).gameObject.AddComponent<Animation>();
		cam.SetActive(true);
		return intro;
	}

	/// <summary>A car made from CAR_1 with its physics child at the point, and the ground under it.</summary>
	public static RollCagePhysics Car(Vector3 at)
	{
		if (!Resources.Load("CAR_1", typeof(GameObject))) CarPrefab(1);
		Ground();
		GameObject car = (GameObject)Object.Instantiate(Resources.Load("CAR_1", typeof(GameObject)), at, Quaternion.identity);
		return car.GetComponentInChildren<RollCagePhysics>();
	}
}
