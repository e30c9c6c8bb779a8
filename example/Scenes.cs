// The engine's part: the race and tutorial scenes built in code, with the objects and field
// values a scene file would hold. Art is left out; sounds, particles and texts are blank parts.
using UnityEngine;

/// <summary>
/// Builds the race and tutorial scenes from code, using small helpers that each create a named
/// object, attach components and return the piece the caller then wires into another script's
/// fields. Race creates the player's vehicle, the camera, input, network, rivals, GUI controllers,
/// the GameManager and the course triggers. Tutorial runs Race first and then adds its guide, so
/// every object Race makes also exists in the tutorial. Host reaches objects by name or slash path
/// through Engine.Find, so renaming an object or moving it under another parent changes what its
/// commands and status lines can reach.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The name, together with the chain of parents, forms the path that lookups such as
	/// "MoveButtons/MoveForwardButton" go by; with a null parent the object sits at the scene root.
	/// </summary>
	static Transform Make (string name, Transform parent = null) {
		Transform t = new GameObject (name).transform;
		t.parent = parent;
		return t;
	}

	static T Add<T> (Transform t) where T : Component {
		return t.gameObject.AddComponent<T> ();
	}

	/// <summary>
	/// Every button is 100 by 100 at height 40 and differs only in x; the script and method are
	/// stored for the UIButton to invoke, and the move and tilt buttons pass none.
	/// </summary>
	static UIButton Button (string name, Transform parent, MonoBehaviour script = null, string method = "", float x = 0f) {
		UIButton button = Add<UIButton> (Make (name, parent));
		button.width = 100f;
		button.height = 100f;
		button.transform.localPosition = new Vector3 (x, 40f, 0f);
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		return button;
	}

	/// <summary>
	/// Host's Text prints a SpriteText only once its Text is non-empty, so a text made here stays
	/// silent until a script sets it.
	/// </summary>
	static SpriteText Text (string name, Transform parent = null) {
		Transform t = Make (name, parent);
		Add<MeshRenderer> (t);
		return Add<SpriteText> (t);
	}

	static SpriteText Banner (string name, Transform parent) {
		SpriteText text = Text (name, parent);
		Add<Animator> (text.transform);
		return text;
	}

	static AudioSource Sound (string name, Transform parent = null) {
		return Add<AudioSource> (Make (name, parent));
	}

	/// <summary>
	/// Each part gets its Rigidbody and a Collider on the same object, which is what
	/// RagdollReference reaches through rb.collider and rb.isKinematic when it lets parts loose.
	/// </summary>
	static Rigidbody Body (string name, Transform parent) {
		Rigidbody rb = Add<Rigidbody> (Make (name, parent));
		Add<Collider> (rb.transform);
		return rb;
	}

	/// <summary>
	/// Course objects are trigger colliders at the root, spaced along z, the axis the distance is
	/// measured on; the host's hit command sends OnTriggerEnter with this collider to the player's
	/// body.
	/// </summary>
	static void Course (string name, string tag, float z) {
		Transform t = Make (name);
		t.gameObject.tag = tag;
		t.position = new Vector3 (0f, 0f, z);
		Add<Collider> (t).isTrigger = true;
	}

	static GameObject Particles (string name) {
		Transform t = Make (name);
		Add<ParticleSystem> (t);
		return t.gameObject;
	}

	// A vehicle the opponents drive: a Ghost with a driver whose ragdoll is held.
	static GameObject EnemyVehicle (string name) {
		Transform root = Make (name);
		Add<Ghost> (root);
		Transform driver = Make ("driver", root);
		Add<Animation> (driver);
		Body ("Driver_Bip001", driver);
		return Engine.Prefab (root.gameObject);
	}

	public static void Race () {
		// The vehicle first, so that it starts before GameManager starts the race.
		Transform player = Make ("Player");
		Rigidbody body = Add<Rigidbody> (Make ("body", player));
		// The body may move only in y and z and turn only about x;
		// RagdollReference.ActivateRigidbody clears all of these constraints at once.
		body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		Add<CapsuleCollider> (body.transform);
		Add<AudioSource> (body.transform);
		Add<DeadTrigger> (body.transform);
		Transform driver = Make ("driver", body.transform);
		Add<Animation> (driver);
		// The ragdoll stays kinematic while riding, until RagdollReference.ActivateRagdoll turns
		// it and its colliders loose.
		Body ("Driver_Bip001", driver).isKinematic = true;
		Motorcycle_Controller mc = Add<Motorcycle_Controller> (player);
		mc.body = body;
		mc.wheelDriveType = Motorcycle_Controller.eWheelDriveType.REAR_WD;
		mc.formFactor = Motorcycle_Controller.form.MOTORBIKE;
		mc.isPitching = false;
		mc.frontForks.Add (Body ("frontFork", player).transform);
		mc.rearForks.Add (Body ("rearFork", player).transform);
		mc.frontWheels.Add (Body ("frontWheel", player).transform);
		mc.rearWheels.Add (Body ("rearWheel", player).transform);
		// These two GroundDetects, front then rear, are the ones the host's air and ground
		// commands reach under the player.
		mc.groundDetect = new GroundDetect[] { Add<GroundDetect> (mc.frontWheels[0]), Add<GroundDetect> (mc.rearWheels[0]) };
		mc.centerOfMass = Make ("centerOfMass", body.transform);
		mc.exhaust = Make ("exhaust", player);
		mc.smoke = Engine.Prefab (Particles ("Smoke"));
		mc.blobShadow = Make ("BlobShadow");
		mc.wheelColliders = new Collider[] { Add<Collider> (Make ("wheelCollider", player)) };
		RagdollReference ragdoll = Add<RagdollReference> (player);
		ragdoll.ragdoll = driver;
		ragdoll.body = body;
		// All four parts come from the Body helper, so each has the rigidbody that
		// ActivateVehicleRigidbody frees.
		ragdoll.vehicleParts = new Rigidbody[] { mc.frontForks[0].rigidbody, mc.rearForks[0].rigidbody, mc.frontWheels[0].rigidbody, mc.rearWheels[0].rigidbody };

		Transform camera = Make ("Camera");
		Add<CamMarker> (camera);
		// Status prints the name of this target, "body", as what the camera is on.
		Add<CameraFollow> (camera).target = body.transform;
		Add<GameInput> (Make ("GameInput"));
		Add<AndroidGameCenterManager> (Make ("AndroidGameCenterManager"));
		Add<GameNetworkManager> (Make ("NetworkManager"));
		Add<RoomNameDisplay> (Text ("RoomName").transform);

		GeoLocation geo = Add<GeoLocation> (Make ("GeoLocation"));
		// Each flag is named by a country id because SetEnemyFlag activates the flag whose name
		// equals the id it is given; both start hidden.
		geo.flags = new GameObject[] { Make ("ID", geo.transform).gameObject, Make ("US", geo.transform).gameObject };
		foreach (GameObject flag in geo.flags) {
			flag.SetActive (false);
		}

		EnemyManager enemies = Add<EnemyManager> (Make ("EnemyManager"));
		// The order follows VehicleType, whose values index this array: Motorcycle 0 through Car
		// 5.
		enemies.vehicles = new GameObject[] { EnemyVehicle ("Motorcycle"), EnemyVehicle ("ATV"), EnemyVehicle ("MiniMX"), EnemyVehicle ("Scooter"), EnemyVehicle ("Superbike"), EnemyVehicle ("Car") };
		enemies.enemies = new Enemy[8];
		// For example, i = 3 gives Scooter (3 % 6) and the points (0, 0, 0) and (60, 0, 900), so
		// its Ghost moves 15 m a second; i = 7 wraps to ATV and reaches 1300 m.
		for (int i = 0; i < enemies.enemies.Length; i++) {
			// Recorded runs: the rival reaches 100 m per tier further in a minute.
			enemies.enemies[i] = new Enemy { vehicle = (VehicleType)(i % 6), ghostData = new TextAsset ("0 0 0\n60 0 " + (600 + 100 * i)) };
		}

		MoveButtonController move = Add<MoveButtonController> (Make ("MoveButtons"));
		// The Alt pair reuses the same names under "Alt" at mirrored x, so "Alt/MoveForwardButton"
		// and "MoveButtons/MoveForwardButton" pick different buttons.
		move.moveForwardButton = Button ("MoveForwardButton", move.transform, null, "", 300f);
		move.moveReverseButton = Button ("MoveReverseButton", move.transform, null, "", 180f);
		Transform alt = Make ("Alt", move.transform);
		move.moveForwardButtonAlt = Button ("MoveForwardButton", alt, null, "", -300f);
		move.moveReverseButtonAlt = Button ("MoveReverseButton", alt, null, "", -180f);

		TiltButtonController tilt = Add<TiltButtonController> (Make ("TiltButtons"));
		Add<GuiScreenReposition> (tilt.transform).screenRelativePosition = new Vector3 (-400f, -200f, 0f);
		// The same two tilt buttons are set on both controllers.
		tilt.tiltFrontButton = move.tiltFrontButton = Button ("TiltFrontButton", tilt.transform, null, "", 120f);
		tilt.tiltBackButton = move.tiltBackButton = Button ("TiltBackButton", tilt.transform);

		PauseButtonController pause = Add<PauseButtonController> (Make ("Pause"));
		Add<GuiScreenReposition> (pause.transform).screenRelativePosition = new Vector3 (400f, 300f, 0f);
		pause.asRespawn = false;
		pause.clickFX = Sound ("Click", pause.transform);
		pause.textureForPost = new Texture2D ();
		pause.pauseButton = Button ("PauseButton", pause.transform, pause, "OnPauseButton", -40f);
		pause.pauseParent = Make ("PauseMenu").gameObject;
		pause.pausePanel = Make ("PausePanel", pause.pauseParent.transform).gameObject;
		// Each panel button is named after the PauseButtonController method it invokes.
		foreach (string method in new string[] { "Resume", "Retry", "Quit", "ShareFacebook", "ShareTwitter", "ShowDialog" }) {
			Button (method, pause.pausePanel.transform, pause, method);
		}
		pause.pauseParent.SetActive (false);
		// The MeshRenderer carries the material whose color ShowLoading sets and whose alpha
		// Status reports.
		pause.blackScreen = Make ("BlackScreen").gameObject;
		Add<MeshRenderer> (pause.blackScreen.transform);
		Add<FadeFromBlack> (pause.blackScreen.transform);
		DialogueBox dialog = Add<DialogueBox> (Make ("DialogBox"));
		dialog.title = Text ("Title", dialog.transform);
		dialog.body = Text ("Body", dialog.transform);
		dialog.okButton = Button ("OK", dialog.transform, pause, "CloseDialog");
		dialog.noButton = Button ("No", dialog.transform, pause, "HideDialog", -240f);
		dialog.watchAdsBt = Make ("WatchAdsButton", dialog.transform).gameObject;
		pause.dialogBox = dialog.gameObject;
		// Both dialogs start inactive.
		pause.dialogBox.SetActive (false);
		pause.disconnectDialogBox = Make ("DisconnectDialog").gameObject;
		Button ("OK", pause.disconnectDialogBox.transform, pause, "HideDialog");
		pause.disconnectDialogBox.SetActive (false);

		GamePlayController gamePlay = Add<GamePlayController> (Make ("GamePlay"));
		gamePlay.gamePlayButtons = move;
		GUIScript gui = Add<GUIScript> (Make ("GUI"));
		foreach (string method in new string[] { "WatchAds", "ShowInterstitial", "RateUs" }) {
			Button (method, gui.transform, gui, method);
		}

		LevelCompleteView view = Add<LevelCompleteView> (Make ("LevelComplete"));
		view.levelComplete = Banner ("LevelCompleted", view.transform).gameObject;
		view.nextLevel = Banner ("NextLevel", view.transform).gameObject;
		view.beatChallenge = Banner ("BeatChallenge", view.transform).gameObject;
		view.status = Text ("Status", view.transform);
		view.winFx = Sound ("Win", view.transform);
		view.loseFx = Sound ("Lose", view.transform);

		GameManager gm = Add<GameManager> (Make ("GameManager"));
		gm.player = player.gameObject;
		gm.waterSplash = Make ("WaterSplash");
		Add<ParticleSystem> (Make ("Splash", gm.waterSplash));
		gm.HUDCoin = Text ("HUDCoin");
		gm.HUDBonus = Text ("HUDBonus").gameObject;
		// The dust goes through Engine.Prefab, while the flip particles stay as objects in the
		// scene.
		gm.terrainParticle = Engine.Prefab (Particles ("Dust")).particleSystem;
		gm.backFlipParticle = Particles ("BackFlip").particleSystem;
		gm.frontFlipParticle = Particles ("FrontFlip").particleSystem;
		gm.blobPlayer = Make ("BlobPlayer").gameObject;
		Add<BlobShadowFollow> (gm.blobPlayer.transform);
		Engine.Prefab (gm.blobPlayer);
		gm.acceleroBar = Add<UIProgressBar> (Make ("AcceleroBar"));
		gm.brakeFX = Sound ("Brake", gm.transform);
		// PlayFX plays a sound by matching its object's name, so these strings are the names
		// callers must pass.
		string[] sounds = { "dead", "deadGirl", "uhoh", "uhohGirl", "laugh", "laughGirl", "yeah", "yeahGirl", "crowd" };
		gm.sounds = new AudioSource[sounds.Length];
		for (int i = 0; i < sounds.Length; i++) {
			gm.sounds[i] = Sound (sounds[i], gm.transform);
		}
		// ShowGui and HideGui cast each controller to IToggledGui, so every entry must implement
		// it.
		gm.GUIList = new GUIList { levelCompleted = view, blackScreen = pause.blackScreen, moveButtons = move, controllers = new MonoBehaviour[] { move, tilt, pause, gamePlay } };

		// The course: a rock and water end a run; coins, gas and the finish line do not.
		Course ("Rock", "Untagged", 300f);
		Course ("waterTop", "Untagged", 400f);
		Course ("Coin", "Coin", 50f);
		Course ("Gas", "Gas", 80f);
		// At 5000 m the finish line sits ten 500 m levels from the start, since GameManager.Update
		// completes a level every 500 m.
		Course ("FinishLine", "Untagged", 5000f);
	}

	// The race scene with the tutorial's guide, its texts and triggers, driven by the on-screen
	// buttons.
	public static void Tutorial () {
		Race ();
		// The tutorial takes its input from the on-screen buttons.
		Engine.Find ("GameInput").GetComponent<GameInput> ().useGUIasInput = true;
		Tutorial tutorial = Add<Tutorial> (Make ("Tutorial"));
		Add<AudioSource> (tutorial.transform);
		// These lookups rely on the names Race gave the objects, so Race must run first.
		tutorial.disabledUI = new GameObject[] { Engine.Find ("TiltButtons"), Engine.Find ("Pause") };
		tutorial.throttleBt = Engine.Find ("MoveButtons/MoveForwardButton");
		tutorial.brakeBt = Engine.Find ("MoveButtons/MoveReverseButton");
		tutorial.airtimeText = Engine.Find ("HUDBonus");
		tutorial.buttonOK = Button ("ButtonOK", tutorial.transform, tutorial, "Okay").gameObject;
		Button ("GoGarage", tutorial.transform, tutorial, "GoGarage", -120f);
		tutorial.arrow = Make ("Arrow", Make ("ArrowRoot")).gameObject;
		Add<MeshRenderer> (tutorial.arrow.transform);
		tutorial.tutsText = Text ("TutorialText");
		tutorial.inAirText = Text ("InAirText").gameObject;
		// The tutorial triggers lie at 100, 200 and 250 m, with the gas pickup between them at 150
		// m.
		Course ("go_backward_tutorial_trigger", "Tutorial", 100f);
		Course ("item_gas", "Gas", 150f);
		Course ("go_airtime_tutorial_trigger", "Tutorial", 200f);
		Course ("go_finish_tutorial_trigger", "Tutorial", 250f);
	}
}
