using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host: builds what a scene would hold and wires it as the Inspector would.</summary>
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

	public static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.SetActive(active);
		if (parent != null) g.transform.parent = parent;
		return g;
	}

	public static TextMesh Text(string name, Transform parent = null) { return Go(name, parent).AddComponent<TextMesh>(); }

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

	/// <summary>The car prefab CAR_n: a root, a physics child with eight wheels (2 and 3 the roof set) and an image child.</summary>
	public static RollCagePhysics CarPrefab(int n)
	{
		GameObject root = Go("CAR_" + n, null, false), p = Go("physics", root.transform);
		p.AddComponent<Rigidbody>();
		p.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		p.AddComponent<NetworkView>();
		RollCagePhysics r = p.AddComponent<RollCagePhysics>();
		r.curWaypoint = 1;
		r.steeringFactor = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.5f));
		r.frontWheels = Wheels(p.transform, 1.5f);
		r.backWheels = Wheels(p.transform, -1.5f);
		r.frontWheelsVisible = r.backWheelsVisible = new Transform[0];
		r.bodiesP = r.bodiesV = new[] { Go("body", p.transform) };
		Go("image", root.transform).AddComponent<RollCageImage>().roll = r;
		Resources.Register("CAR_" + n, root);
		return r;
	}

	static Transform[] Wheels(Transform parent, float z)
	{
		Transform[] w = new Transform[4];
		for (int i = 0; i < 4; i++) {
			w[i] = Go("wheel", parent).transform;
			w[i].localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, i < 2 ? -0.3f : 0.3f, z);
			w[i].localEulerAngles = new Vector3(0, 0, i < 2 ? 0 : 180);
			w[i].gameObject.AddComponent<WheelCollider>();
		}
		return w;
	}

	/// <summary>A car made from CAR_1 with its physics child at the point, and the ground under it.</summary>
	public static RollCagePhysics Car(Vector3 at)
	{
		if (!Resources.Load("CAR_1", typeof(GameObject))) CarPrefab(1);
		Ground();
		GameObject car = (GameObject)Object.Instantiate(Resources.Load("CAR_1", typeof(GameObject)), at, Quaternion.identity);
		return car.GetComponentInChildren<RollCagePhysics>();
	}

	public static void Ground()
	{
		if (GameObject.Find("ground")) return;
		GameObject g = Go("ground");
		g.transform.position = new Vector3(0, -0.5f, 0);
		g.AddComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);
	}

	/// <summary>Trigger waypoints waypoint_1..N under "waypoints", at the points, each facing the next.</summary>
	public static Transform Track(params Vector3[] points)
	{
		Transform holder = Go("waypoints").transform;
		for (int i = 0; i < points.Length; i++) {
			GameObject w = Go("waypoint_" + (i + 1), holder);
			w.tag = "waypoint";
			w.transform.position = points[i];
			w.transform.rotation = Quaternion.LookRotation(points[(i + 1) % points.Length] - points[i]);
			BoxCollider c = w.AddComponent<BoxCollider>();
			c.size = new Vector3(30, 10, 1);
			c.isTrigger = true;
		}
		return holder;
	}

	/// <summary>The race UI root with UIInfo, its rank text with RankGrammaFix, and a RollCamera with Camera, CameraSwap and MotionBlur.</summary>
	public static UIInfo RaceUI()
	{
		GameObject camera = Go("RollCamera", null, false);
		RollCamera roll = camera.AddComponent<RollCamera>();
		GameObject eye = Go("camera", camera.transform);
		eye.AddComponent<Camera>();
		eye.AddComponent<CameraSwap>();
		eye.AddComponent<MotionBlur>();
		GameObject ui = Go("UI", null, false);
		UIInfo info = ui.AddComponent<UIInfo>();
		info.rollCamera = roll;
		info.rank = Text("rank", ui.transform);
		Text("suffix", info.rank.transform).gameObject.AddComponent<RankGrammaFix>();
		camera.SetActive(true);
		ui.SetActive(true);
		return info;
	}
}
