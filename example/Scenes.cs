/*
 * Builds each scene as plain GameObjects when FrameLoop.Load runs the builder registered at that
 * build index. Register fixes the index order, and the builders compose Make, Hidden and Button;
 * each new GameObject joins FrameLoop.objects in its constructor. Scripts are only added here and
 * do not run yet. Their Awake and Start come on the next FrameLoop.Step, so every field set after
 * AddComponent is in place before a script reads it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes in build order, as the host would load them: only the objects and fields the scripts
/// use. Screen and world share one space (identity cameras): the controls lie at z 0, the world
/// behind them, and objects are named and tagged as the scripts look them up.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The list position is the build index: MainMenu is 0, LevelSelection 1, and Level n sits at n
	/// + 1, so Level3 is index 4. The list is only appended to, so a second call without
	/// FrameLoop.Reset adds twelve more entries after these.
	/// </summary>
	public static void Register()
	{
		FrameLoop.scenes.Add(new KeyValuePair<string, Action>("MainMenu", MainMenu));
		FrameLoop.scenes.Add(new KeyValuePair<string, Action>("LevelSelection", LevelSelectionScene));
		for (int n = 1; n <= 10; n++)
			FrameLoop.scenes.Add(new KeyValuePair<string, Action>("Level" + n, Level));
	}

	/// <summary>
	/// Positions are absolute because Transform does no parent math, so each child is given its own
	/// world coordinates. The z value defaults to 0, the plane of the controls.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z = 0f)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Only activeSelf is cleared. Children stay activeSelf but are inactive in the hierarchy
	/// through this parent, so their scripts don't run and Raycast skips them.
	/// </summary>
	static GameObject Hidden(GameObject o)
	{
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// A button or pad: an 80 × 80 box collider and a sprite.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float z = 0f)
	{
		GameObject o = Make(name, parent, x, y, z);
		// Raycast tests only x and y against half the size, so a press within 40 units of the
		// position hits. Among overlapping boxes, the one with the smaller z wins.
		o.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
		o.AddComponent<SpriteRenderer>();
		return o;
	}

	static GameObject MainCamera()
	{
		GameObject camera = Make("MainCamera", null, 400f, 240f, -10f);
		// TimeController reaches GameDialogs through Camera.main, which needs this tag on an
		// active object with an enabled Camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static void MainMenu()
	{
		MainCamera();
		GameObject menu = Make("mainmenu", null, 400f, 240f);
		menu.AddComponent<AudioSource>();
		mainmenu script = menu.AddComponent<mainmenu>();
		script.play = Button("play", menu, 400f, 300f);
		script.moreapps = Button("moreapps", menu, 400f, 190f);
		script.fb = Button("feedback", menu, 400f, 80f);
		Button("exit", menu, 740f, 420f);
		// The yes and no buttons are children of this hidden dialog, so they can't be pressed
		// until dialogexit is made active.
		script.dialogexit = Hidden(Make("dialogexit", menu, 400f, 240f));
		script.yes = Button("yes", script.dialogexit, 280f, 240f);
		script.no = Button("no", script.dialogexit, 520f, 240f);
	}

	/// <summary>
	/// Each level button is named after its scene; its sprite is the lock.
	/// </summary>
	static void LevelSelectionScene()
	{
		MainCamera();
		GameObject root = Make("LevelSelection", null, 400f, 240f);
		root.AddComponent<AudioSource>();
		LevelSelection script = root.AddComponent<LevelSelection>();
		script.backBtn = Button("back", root, 60f, 420f);
		script.loading = Hidden(Make("loading", root, 400f, 240f));
		script.levels = new GameObject[10];
		for (int n = 0; n < 10; n++)
		{
			// The buttons form five columns 160 apart in two rows: n = 7 gives Level8 at x 80 +
			// 160 × 2 = 400, y 140.
			script.levels[n] = Button("Level" + (n + 1), root, 80f + 160f * (n % 5), n < 5 ? 300f : 140f);
			// Raycast skips disabled colliders, so every level button starts out unpressable.
			script.levels[n].GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// One builder for every level. The pads start where the designer left them; CarController moves
	/// them to their columns from the right edge.
	/// </summary>
	static void Level()
	{
		GameObject camera = MainCamera();
		// This camera is untagged, so Camera.main still returns MainCamera. CarController and
		// Rotation raycast through this one.
		GameObject ui = Make("UICamera", null, 400f, 240f, -10f);
		Camera uiCamera = ui.AddComponent<Camera>();
		GameObject innerView = Make("innerCamView", null, 680f, 400f, 50f);
		InnerCam inner = ui.AddComponent<InnerCam>();
		inner.uiCam = uiCamera;
		inner.innerCam = innerView.AddComponent<Camera>();
		inner.innerCam.enabled = false;

		GameObject pads = Make("excavatorcontrollers", null, 400f, 240f);
		GameObject gas = Button("GasPad", pads, 700f, 100f);
		GameObject brake = Button("BreakPad", pads, 600f, 100f);
		GameObject gear = Button("GearPad", pads, 700f, 250f);
		Button("pause", pads, 760f, 440f);
		GameObject joystick = Button("joystick", pads, 600f, 250f);
		GameObject horn = Button("hornButton", pads, 400f, 60f);
		Button("innerCamButton", pads, 400f, 420f).tag = "innerCamButton";
		GameObject wheel = Button("steeringWheel", pads, 130f, 150f);
		// The collider is enlarged so a press within 100 units of the wheel's centre grabs it.
		wheel.GetComponent<BoxCollider>().size = new Vector3(200f, 200f, 1f);
		TextMesh score = Make("score", pads, 60f, 440f).AddComponent<TextMesh>();

		// GameDialogs must sit on the tagged main camera, because that is where TimeController
		// looks for it.
		GameDialogs dialogs = camera.AddComponent<GameDialogs>();
		dialogs.success = Hidden(Make("success", null, 400f, 240f));
		dialogs.failed = Hidden(Make("failed", null, 400f, 240f));
		dialogs.timesup = Hidden(Make("timesup", null, 400f, 240f));
		dialogs.gameover = Hidden(Make("gameover", null, 400f, 240f));
		dialogs.paused = Hidden(Make("paused", null, 400f, 240f));
		dialogs.allBG = Hidden(Make("allBG", null, 400f, 240f));
		dialogs.racepad = gas;
		dialogs.breakpad = brake;
		dialogs.gearpad = gear;
		dialogs.innerCamView = innerView;

		// The host's enter, leave, collide and separate commands find the tractor by this exact
		// name.
		GameObject tractor = Make("Tractor", null, 0f, 0f, 100f);
		tractor.AddComponent<Rigidbody>().mass = 1000f;
		tractor.AddComponent<AudioSource>();
		// The steering wheel comes first, so the car applies its steer in the same frame.
		tractor.AddComponent<Rotation>().wheel = wheel.transform;
		CarController car = tractor.AddComponent<CarController>();
		Detection2 detection = tractor.AddComponent<Detection2>();
		car.hcamera = uiCamera;
		car.enginePower = 30f;
		car.GasPad = gas;
		car.BreakPad = brake;
		car.GearPad = gear;
		car.joystick = joystick;
		car.hornButton = horn;
		car.hornSound = Resources.Load<AudioClip>("Sounds/horn");
		car.gearForward = Resources.Load<Sprite>("gearForward");
		car.gearReverse = Resources.Load<Sprite>("gearReverse");
		car.joyForward = Resources.Load<Sprite>("joyForward");
		car.joyReverse = Resources.Load<Sprite>("joyReverse");
		car.sparks = new GameObject[] { Hidden(Make("sparks", tractor, 0f, 0f, 80f)) };
		string[] sides = { "FL", "FR", "RL", "RR" };
		car.wheels = new Transform[4];
		car.tyre = new Transform[4];
		for (int n = 0; n < 4; n++)
		{
			// An even n is a left wheel (x −10), and n below 2 is a front wheel (z 110), so n = 2,
			// RL, lands at (−10, 0, 90). Each tyre copies its wheel's x and z as its own absolute
			// position.
			car.wheels[n] = Make("wheel" + sides[n], tractor, n % 2 == 0 ? -10f : 10f, 0f, n < 2 ? 110f : 90f).transform;
			car.wheels[n].gameObject.AddComponent<WheelCollider>();
			car.tyre[n] = Make("tyre" + sides[n], car.wheels[n].gameObject, car.wheels[n].position.x, 0f, car.wheels[n].position.z).transform;
		}
		car.frdisks = new Transform[] { Make("diskFL", car.wheels[0].gameObject, -10f, 0f, 110f).transform, Make("diskFR", car.wheels[1].gameObject, 10f, 0f, 110f).transform };
		Skidmarks skid = car.wheels[2].gameObject.AddComponent<Skidmarks>();
		// skid.wheelcollider is wheelRL's own collider, so slip values set by a command naming
		// wheelRL are the ones it sees.
		skid.wheelcollider = car.wheels[2].GetComponent<WheelCollider>();
		skid.skidobjects = Hidden(Make("skidmarks", tractor, -10f, 0f, 90f));
		skid.SkidSmokes = Hidden(Make("skidsmoke", tractor, -10f, 0f, 90f));
		skid.brake = Resources.Load<AudioClip>("Sounds/BRAKE");

		// The second tractor, shown at the unloading stop, carries the trolley sand that empties.
		GameObject body = Make("tractorBody", tractor, 0f, 0f, 100f);
		GameObject body2 = Hidden(Make("tractorBody2", tractor, 0f, 0f, 100f));
		detection.Tractor2SandInTrolly = Make("Tractor2SandInTrolly", body2, 0f, 0f, 60f);
		detection.Tractor2SandInTrolly.transform.localScale = new Vector3(0.6716217f, 0.5f, 0.2832519f);
		// body starts shown and body2 hidden, so the first SwitchTractor hides body and shows
		// body2, and a second call swaps them back.
		camera.AddComponent<TractorSwitcher>().tractors = new GameObject[] { body, body2 };

		detection.trolly = Make("trolly", null, 0f, 0f, 60f);
		detection.trolly.AddComponent<Rigidbody>();
		detection.trollySand = Hidden(Make("trollySand", detection.trolly, 0f, 0f, 60f));
		GameObject sandInTruck = Make("sandInTruck", detection.trolly, 0f, 0f, 60f);
		sandInTruck.tag = "sandInTruck";
		sandInTruck.transform.localScale = new Vector3(0f, 0f, 0f);
		detection.txtScore = score;
		detection.DirectionalArrow = Make("arrow", tractor, 0f, 10f, 100f).transform;

		// World targets are made with Button to get the box collider that the host's enter and
		// collide commands require. They sit at z 300 and beyond, behind the controls, so where
		// both overlap a press hits the control.
		GameObject parking = Button("Parking", null, 0f, 0f, 300f);
		parking.tag = "parking";
		detection.Parking = parking;
		detection.target = parking.transform;
		// This shares the parking tag, but FindWithTag only returns active objects, so while it
		// stays hidden a lookup of the tag finds Parking.
		detection.unloadParking = Hidden(Button("unloadParking", null, -300f, 0f, 500f));
		detection.unloadParking.tag = "parking";
		detection.unloadParkingSandFlow = Hidden(Make("sandFlow", null, -300f, 10f, 500f));
		detection.GroundSand = Make("GroundSand", null, -320f, 0f, 500f);
		detection.GroundSand.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		detection.fireworks = Hidden(Make("fireworks", null, 0f, 0f, 0f));
		detection.fireworks.AddComponent<Dest>();

		GameObject excavator = Make("Excavator", null, 300f, 0f, 300f);
		excavator.AddComponent<rotationexcavator>();
		detection.sand = Hidden(Make("excavatorSand", excavator, 300f, 0f, 300f));
		Button("ramp", null, -600f, 0f, 300f).tag = "rot";
		// TimeController's Awake clears its static flags on the first Step after this level loads,
		// not during the build.
		Make("TimeController", null, 0f, 0f, 0f).AddComponent<TimeController>();
	}
}
