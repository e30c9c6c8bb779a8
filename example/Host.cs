// The engine's part for the game's scripts: loads a scene built in code (Scenes.cs), then plays
// what standard input says, one command a line, and prints the log and the run's end.
// Arguments: the scene, then any of Multiplayer, Battle and a control mode (INDEPENDENT), set as
// the garage sets them for the next race.
//   wait S                  S seconds of frames
//   axis NAME V             an input axis ("Vertical", "Horizontal") held at V
//   key NAME                a key going down ("Escape"), then a frame
//   press|release|tap NAME  a touch on the active button of that name or path ("Alt/MoveForwardButton")
//   hit NAME                the vehicle's body meets the course object of that name
//   air | ground            the wheels leave or touch the ground
//   angle Z                 the body's angle
//   speed V                 the body's forward speed, in m/s
//   tilt X                  the device's tilt (Input.acceleration.x)
//   rpc METHOD [ARG]        a message from the other player
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {

	public static void Main (string[] args) {
		Database.racemode = args.Contains ("Multiplayer") ? RaceMode.Multiplayer : RaceMode.Offline;
		Database.isBattle = args.Contains ("Battle");
		foreach (string arg in args) {
			if (Enum.TryParse (arg, out CONTROL control)) {
				Database.control = control;
			}
		}
		Load (args.Length > 0 ? args[0] : "Race");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Do (line);
		}
		GameManager gm = GameManager.instance;
		Console.WriteLine ("coins: " + (gm.cash + gm.balance) + ", distance: " + (int)gm.distancePlayer + " m, lost: " + (gm.isDead ? gm.loseState.ToString () : "no"));
	}

	// Registers the scenes and loads one; a multiplayer race is in a room of the server.
	public static void Load (string scene) {
		Engine.Register ("Race", Scenes.Race);
		Engine.Register ("Tutorial", Scenes.Tutorial);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		if (Database.racemode == RaceMode.Multiplayer) {
			PhotonNetwork.room = new Room { name = "Room 1" };
			PhotonNetwork.room.customProperties["R"] = false;
		}
		Engine.Load (scene);
	}

	public static void Do (string line) {
		string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith ("#")) {
			return;
		}
		Console.WriteLine ("> " + line.Trim ());
		switch (w[0]) {
		case "wait":
			for (int i = 0; i < Math.Round (Number (w[1]) / Engine.step); i++) {
				Engine.Frame ();
			}
			Status ();
			break;
		case "axis":
			Input.SetAxis (w[1], Number (w[2]));
			break;
		case "key":
			Input.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), w[1]));
			Engine.Frame ();
			break;
		case "press":
		case "release":
		case "tap":
			Engine.Find (w[1]).GetComponent<UIButton> ().OnInput ((POINTER_INFO.INPUT_EVENT)Enum.Parse (typeof (POINTER_INFO.INPUT_EVENT), w[0].ToUpperInvariant ()));
			break;
		case "hit":
			Body.gameObject.SendMessage ("OnTriggerEnter", Engine.Find (w[1]).GetComponent<Collider> ());
			break;
		case "air":
		case "ground":
			foreach (GroundDetect wheel in GameManager.instance.player.GetComponentsInChildren<GroundDetect> ()) {
				wheel.gameObject.SendMessage (w[0] == "air" ? "OnCollisionExit" : "OnCollisionEnter");
			}
			break;
		case "angle":
			Body.localEulerAngles = new Vector3 (0f, 0f, Number (w[1]));
			break;
		case "speed":
			Body.rigidbody.velocity = new Vector3 (0f, 0f, Number (w[1]));
			break;
		case "tilt":
			Input.acceleration = new Vector3 (Number (w[1]), Input.acceleration.y, Input.acceleration.z);
			break;
		case "rpc":
			PhotonNetwork.Deliver (Engine.Find ("NetworkManager"), w[1], w.Skip (2).ToArray<object> ());
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static Transform Body {
		get { return GameManager.instance.player.transform.GetChild (0); }
	}

	// What the screen would show after a wait, and what the plug-ins were given since the last one.
	static void Status () {
		if (GameManager.instance == null) {
			Console.WriteLine ("  scene " + Application.loadedLevelName);
		} else {
			Motorcycle_Controller mc = GameManager.instance.GetMotorcyleController ();
			Transform target = CamMarker.instance.GetCameraFollow ().target;
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  rear wheel {0:F1} rad/s, body z {1:F1}, angle {6:F0}, spin {7:F1}, coins {2}, bonus \"{3}\", input {4}, camera on {5}",
				mc.rearWheels[0].rigidbody.angularVelocity.x, mc.body.position.z, GameManager.instance.HUDCoin.Text,
				GameManager.instance.HUDBonus.GetComponent<SpriteText> ().Text.Replace ("\n", " "), GameInput.instance.isInputActive ? "on" : "off", target == null ? "nothing" : target.name, mc.body.transform.eulerAngles.z, mc.body.angularVelocity.x));
			Screen ();
		}
		Given ("message", AndroidMessage.shown);
		Given ("message", IOSNativePopUpManager.shown);
		Given ("Facebook post", FB.posts);
		Given ("Twitter post", AndroidTwitterManager.Instance.posts);
		Given ("ad", UnityAdsHelper.shown);
		Given ("achievement", GooglePlayManager.Instance.unlocked);
		if (Application.openedURL != null) {
			Console.WriteLine ("  URL opened: " + Application.openedURL);
			Application.openedURL = null;
		}
	}

	static void Screen () {
		Ghost rival = UnityEngine.Object.FindObjectOfType (typeof (Ghost)) as Ghost;
		if (rival != null) {
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  rival {0} at x {1:F1}, z {2:F1}", rival.name, rival.transform.position.x, rival.transform.position.z));
		}
		if (Time.timeScale == 0f) {
			Console.WriteLine ("  paused");
		}
		if (Engine.Find ("PauseMenu") != null) {
			Console.WriteLine ("  pause menu open");
		}
		GameObject dialog = Engine.Find ("DialogBox");
		if (dialog != null) {
			DialogueBox box = dialog.GetComponent<DialogueBox> ();
			Console.WriteLine ("  dialog \"" + box.title.Text + "\": " + box.body.Text);
		}
		if (Engine.Find ("DisconnectDialog") != null) {
			Console.WriteLine ("  disconnect dialog open");
		}
		float alpha = Engine.Find ("BlackScreen").renderer.material.color.a;
		if (alpha != 0f) {
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  black screen alpha {0:F2}", alpha));
		}
		Text ("tutorial", "TutorialText");
		foreach (string banner in new string[] { "LevelCompleted", "NextLevel", "BeatChallenge", "Status" }) {
			Text ("banner", "LevelComplete/" + banner);
		}
	}

	// A text on the screen, once it is set.
	static void Text (string what, string path) {
		GameObject go = Engine.Find (path);
		string text = go == null ? "" : go.GetComponent<SpriteText> ().Text;
		if (text != "") {
			Console.WriteLine ("  " + what + ": " + text.Replace ("\n", " "));
		}
	}

	static Dictionary<List<string>, int> given = new Dictionary<List<string>, int> ();

	// What a plug-in stand-in was given since the last wait.
	static void Given (string what, List<string> list) {
		given.TryGetValue (list, out int seen);
		for (int i = Math.Min (seen, list.Count); i < list.Count; i++) {
			Console.WriteLine ("  " + what + ": " + list[i]);
		}
		given[list] = list.Count;
	}

	static float Number (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}
}
