using System;
using UnityEngine;

/// <summary>
/// The start: the host builds one single-player race, the player against an AI rival over one lap,
/// holds the up arrow for the player a few seconds and runs until the rival has finished.
/// </summary>
class Program
{
	static void Main()
	{
		PlayerInfo.isSinglePlayer = true;
		PlayerInfo.lapCount = 1;
		PlayerInfo.maxPlayers = 2;
		PlayerInfo.control = InputCtrl.Controls.PCArrows;
		Application.LoadLevel("Track1");
		for (int n = 1; n <= 3; n++) RaceScene.CarPrefab(n).maxSpeed = 60;
		foreach (string art in new[] { "Shield", "winsound", "losesound" }) Resources.Register(art, RaceScene.Go(art));
		RaceScene.Ground();
		Vector3[] loop = new Vector3[24];
		for (int i = 0; i < loop.Length; i++) {
			double a = i * 2 * Math.PI / loop.Length;
			loop[i] = new Vector3(300 - 300 * (float)Math.Cos(a), 0, 300 * (float)Math.Sin(a));
		}
		RaceScene.Track(loop);
		UIInfo ui = RaceScene.RaceUI();
		RaceScene.PowerUps(ui, RaceScene.Missle());
		RaceScene.Pickup(1, loop[4]);
		RaceScene.Pickup(2, new Vector3(-5, 0, 40));
		FinishScreen[] slots = { RaceScene.FinishSlot(ui, 1), RaceScene.FinishSlot(ui, 2) };
		RaceScene.Spawn(ui, 1, false, new Vector3(-5, 0.5f, -20));
		RaceScene.Spawn(ui, 2, true, new Vector3(5, 0.5f, -20));
		// The controls come once the cars are made and the single-player cars have lost their network views.
		Scene.Frame();
		RaceScene.Controls(ui);
		Run(ui);
		foreach (FinishScreen slot in slots) {
			Console.WriteLine("finish screen: rank " + slot.rank + (slot.time.gameObject.activeSelf ? " time " + slot.time.text : " -"));
		}
		Console.WriteLine("stored score: " + PlayerPrefs.GetInt("score"));
	}

	static void Run(UIInfo ui)
	{
		Input.Hold(KeyCode.UpArrow);
		for (int second = 1; second <= 90; second++) {
			Scene.Run(1);
			if (second == 3) Input.Release(KeyCode.UpArrow);
			RollCagePhysics ai = null;
			foreach (RollCagePhysics car in UnityEngine.Object.FindObjectsOfType<RollCagePhysics>()) {
				if (car != ui.rollcage) ai = car;
				Console.WriteLine(second + "s " + (car == ui.rollcage ? "player" : "AI    ") + " lap " + car.curLap + " next waypoint " + car.curWaypoint
					+ " rank " + car.rank + " speed " + car.curSpeed.ToString("0.0") + (car.isFinished ? " finished" : ""));
			}
			if (ai != null && ai.isFinished) break;
		}
		Scene.Run(0.1f);
	}
}
