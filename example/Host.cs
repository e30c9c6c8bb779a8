// The engine's part for the game's scripts: loads a scene built in code (Scenes.cs), then plays
// what standard input says, one command a line, and prints the log and the run's end.
//   wait S                  S seconds of frames
//   axis NAME V             an input axis ("Vertical", "Horizontal") held at V
//   key NAME                a key going down ("Escape"), then a frame
//   press|release|tap NAME  a touch on the active button of that name or path ("Alt/MoveForwardButton")
//   hit NAME                the vehicle's body meets the course object of that name
//   air | ground            the wheels leave or touch the ground
//   angle Z                 the body's angle
//   speed V                 the body's forward speed, in m/s
//   rpc METHOD [ARG]        a message from the other player
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {

	public static void Main (string[] args) {
		Database.racemode = args.Length > 1 && args[1] == "Multiplayer" ? RaceMode.Multiplayer : RaceMode.Offline;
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

	// What the screen would show after a wait.
	static void Status () {
		if (GameManager.instance == null) {
			Console.WriteLine ("  scene " + Application.loadedLevelName);
			return;
		}
		Motorcycle_Controller mc = GameManager.instance.GetMotorcyleController ();
		Transform target = CamMarker.instance.GetCameraFollow ().target;
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  rear wheel {0:F1} rad/s, body z {1:F1}, angle {6:F0}, coins {2}, bonus \"{3}\", input {4}, camera on {5}",
			mc.rearWheels[0].rigidbody.angularVelocity.x, mc.body.position.z, GameManager.instance.HUDCoin.Text,
			GameManager.instance.HUDBonus.GetComponent<SpriteText> ().Text.Replace ("\n", " "), GameInput.instance.isInputActive ? "on" : "off", target == null ? "nothing" : target.name, mc.body.transform.eulerAngles.z));
	}

	static float Number (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}
}
