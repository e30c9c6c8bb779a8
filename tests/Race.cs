/*
 * Loads a scene with reset settings and plays scripted steps into it; every test starts here.
 * Tests run one at a time, because Database, Time and Input are static state that Start resets.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The scene the example builds, driven through the example's commands.
public static class Race {

	public static void Start (string scene = "Race", RaceMode mode = RaceMode.Offline, bool battle = false, bool againstGhost = false) {
		Database.racemode = mode;
		Database.isBattle = battle;
		Database.againstGhost = againstGhost;
		Database.control = CONTROL.TILT;
		Time.timeScale = 1f;
		Input.SetAxis ("Vertical", 0f);
		Input.SetAxis ("Horizontal", 0f);
		Host.Load (scene);
	}

	public static void Play (string commands) {
		foreach (string line in commands.Split (';')) {
			Host.Do (line);
		}
	}

	public static GameManager Game { get { return GameManager.instance; } }
	public static Motorcycle_Controller Vehicle { get { return GameManager.instance.GetMotorcyleController (); } }
}
