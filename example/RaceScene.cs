using UnityEngine;

/// <summary>
/// The host's part: builds what a race scene would hold and wires the fields the Inspector would.
/// </summary>
public static class RaceScene
{
	public static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.SetActive(active);
		if (parent != null) g.transform.parent = parent;
		return g;
	}

	public static TextMesh Text(string name, Transform parent = null) { return Go(name, parent).AddComponent<TextMesh>(); }

	/// <summary>
	/// The car prefab CAR_n: a root, a physics child with eight wheels (2 and 3 the roof set) and an
	/// image child with the visible wheels, the bodies and the engine sound.
	/// </summary>
	public static RollCagePhysics CarPrefab(int n)
	{
		GameObject root = Go("CAR_" + n, null, false), p = Go("physics", root.transform);
		p.AddComponent<Rigidbody>();
		p.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		p.AddComponent<NetworkView>();
		RollCagePhysics r = p.AddComponent<RollCagePhysics>();
		r.curWaypoint = 1;
		r.bodySkin = n - 1;
		r.steeringFactor = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.2f));
		r.frontWheels = Wheels(p.transform, 1.5f);
		r.backWheels = Wheels(p.transform, -1.5f);
		GameObject image = Go("image", root.transform);
		image.AddComponent<RollCageImage>().roll = r;
		image.AddComponent<AudioSource>();
		image.AddComponent<EngineSound>();
		r.frontWheelsVisible = new[] { Go("front", image.transform).transform, Go("front", image.transform).transform };
		foreach (Transform w in r.frontWheelsVisible) Go("tyre", w);
		r.backWheelsVisible = new[] { Go("back", image.transform).transform, Go("back", image.transform).transform };
		r.bodiesP = r.bodiesV = new[] { Go("body", image.transform) };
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

	/// <summary>A CreateCar spawner at the point, with the race camera wired.</summary>
	public static void Spawn(UIInfo ui, int index, bool isAI, Vector3 at)
	{
		CreateCar spawner = Go("spawn" + index, null, false).AddComponent<CreateCar>();
		spawner.index = index;
		spawner.isAI = isAI;
		spawner.rollCamera = ui.rollCamera;
		spawner.transform.position = at;
		spawner.gameObject.SetActive(true);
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
			c.size = new Vector3(30, 10, 4);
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

	/// <summary>PowerUps with three Caster slots: the missile, a boost, and a slow-down for the rivals.</summary>
	public static PowerUps PowerUps(UIInfo ui, GameObject missle)
	{
		PowerUps powerUps = Go("PoverUpButtons", ui.transform, false).AddComponent<PowerUps>();
		powerUps.powerups = new[] {
			Slot(powerUps, Caster.TypeEffect.Missle, missle),
			Slot(powerUps, Caster.TypeEffect.Owner, Speed(200, 40)),
			Slot(powerUps, Caster.TypeEffect.Enemies, Speed(-150, -30)) };
		powerUps.gameObject.SetActive(true);
		return powerUps;
	}

	static GameObject Slot(PowerUps powerUps, Caster.TypeEffect type, GameObject effect)
	{
		GameObject slot = Go("slot" + type, powerUps.transform, false);
		Caster caster = slot.AddComponent<Caster>();
		caster.type = type;
		caster.effect = effect;
		slot.layer = 5;
		slot.transform.localPosition = new Vector3(2 * (int)type, 2, 10);
		slot.AddComponent<BoxCollider>();
		return slot;
	}

	static GameObject Speed(float acc, float maxSpeed)
	{
		SpeedEffect effect = Go("speed", null, false).AddComponent<SpeedEffect>();
		effect.accEffect = acc;
		effect.maxSpeedEffect = maxSpeed;
		effect.timeOfEffect = 3;
		return effect.gameObject;
	}

	/// <summary>The finish screen slot of a rank, with the UIOver panel, its texts and the "start" text.</summary>
	public static FinishScreen FinishSlot(UIInfo ui, int rank)
	{
		GameObject over = GameObject.Find("UIOver") ?? Go("UIOver", ui.transform);
		if (!GameObject.Find("start")) {
			Text("start", ui.transform);
			Text("text_win", over.transform);
			Text("text_lose", over.transform);
			Go("text_position", over.transform).AddComponent<UnityEngine.UI.Text>();
			over.AddComponent<UIOver>();
			over.SetActive(false);
		}
		FinishScreen slot = Go("rank" + rank, ui.transform, false).AddComponent<FinishScreen>();
		slot.rank = rank;
		slot.ranktext = Go("ranktext", slot.transform);
		slot.bodyskins = new[] { Go("skin1", slot.transform), Go("skin2", slot.transform), Go("skin3", slot.transform) };
		slot.isPlayer = Go("isPlayer", slot.transform, false);
		slot.time = Text("time", slot.transform);
		slot.UIOver = over;
		slot.gameObject.SetActive(true);
		return slot;
	}

	/// <summary>InputCtrl on the UI's camera, with the touch buttons on their layer.</summary>
	public static InputCtrl Controls(UIInfo ui)
	{
		GameObject eye = Go("uiCamera", ui.transform, false);
		eye.AddComponent<Camera>();
		InputCtrl input = eye.AddComponent<InputCtrl>();
		input.rayMask = 1 << 5;
		input.gas = Button("control-accelerate", eye.transform, new Vector3(3, -2, 10));
		input.left = Button("control-left", eye.transform, new Vector3(-4, -2, 10));
		input.right = Button("control-right", eye.transform, new Vector3(-2, -2, 10));
		input.powerups = GameObject.Find("PoverUpButtons").transform;
		eye.SetActive(true);
		return input;
	}

	static Transform Button(string name, Transform parent, Vector3 at)
	{
		GameObject button = Go(name, parent);
		button.layer = 5;
		button.transform.localPosition = at;
		button.AddComponent<BoxCollider>();
		return button.transform;
	}

	/// <summary>The missile prefab; its kinematic body lets the physics send it the triggers it meets.</summary>
	public static GameObject Missle()
	{
		GameObject missle = Go("missle", null, false);
		missle.AddComponent<BoxCollider>().isTrigger = true;
		missle.AddComponent<Rigidbody>().isKinematic = true;
		MissleEffect effect = missle.AddComponent<MissleEffect>();
		effect.siren = missle.AddComponent<AudioSource>();
		effect.explosion = Go("explosion", null, false);
		return Resources.Register("missle", missle);
	}

	/// <summary>A power-up pickup that comes back after a second.</summary>
	public static CollectPowerUp Pickup(int index, Vector3 at)
	{
		GameObject pickup = Go("powerup" + index, null, false);
		pickup.transform.position = at;
		BoxCollider trigger = pickup.AddComponent<BoxCollider>();
		trigger.size = new Vector3(6, 4, 6);
		trigger.isTrigger = true;
		Go("model", pickup.transform);
		CollectPowerUp collect = pickup.AddComponent<CollectPowerUp>();
		collect.powerUpIndex = index;
		collect.time = 1;
		pickup.SetActive(true);
		return collect;
	}
}
