/*
 * Checks a multiplayer race driven by the other player's remote calls, the room label, and the
 * rival ghosts that EnemyManager spawns offline. The "rpc" steps stand for incoming messages. The
 * ghost tests let time run and then find the spawned Ghost with FindObjectOfType.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Multiplayer messages, and opponents.
public class MultiplayerTests {

	[Fact]
	public void TheOtherPlayersMessagesStartSpawnFlagAndEndTheRace () {
		Race.Start ("Race", RaceMode.Multiplayer);
		Race.Play ("wait 0.1");
		// The multiplayer race waits, and hasStart turns true only after the other player's
		// ClientReady and VehicleInfo.
		Assert.False (Race.Game.hasStart);
		Assert.Equal ("Room 1", Engine.Find ("RoomName").GetComponent<SpriteText> ().Text);
		Race.Play ("rpc ClientReady;rpc VehicleInfo 2;rpc CountryInfo ID;speed 10;wait 0.5");
		Assert.True (Race.Game.hasStart);
		// VehicleInfo 2 spawns a MiniMX in lane x -4 at yaw 270, with every rigidbody kinematic
		// and collider off. CountryInfo ID shows that country's flag alone.
		GameObject enemy = Engine.Find ("MiniMX(Clone)");
		Assert.Equal (-4f, enemy.transform.position.x);
		Assert.Equal (270f, enemy.transform.eulerAngles.y);
		Assert.True (enemy.transform.FindChild ("driver").animation.IsPlaying ("motorcycle_idle"));
		Assert.True (enemy.GetComponentsInChildren<Rigidbody> ().All (rb => rb.isKinematic && !rb.collider.enabled));
		Assert.NotNull (Engine.Find ("GeoLocation/ID"));
		Assert.Null (Engine.Find ("GeoLocation/US"));
		// YouLose ends the run as Lose, stops the bike and silences its engine.
		Race.Play ("rpc YouLose");
		Assert.Equal (GameManager.LoseState.Lose, Race.Game.loseState);
		Assert.Equal (0f, Race.Vehicle.body.velocity.z);
		Assert.False (Race.Vehicle.body.audio.isPlaying);
	}

	[Fact]
	public void AHiddenRoomKeepsItsNameOff () {
		Race.Start ("Race", RaceMode.Multiplayer);
		// The room property "R" is set before the first frame, so the name label is absent from
		// the start.
		PhotonNetwork.room.customProperties["R"] = true;
		Race.Play ("wait 0.1");
		Assert.Null (Engine.Find ("RoomName"));
	}

	[Fact]
	public void ARandomBotReplaysItsRecordedRun () {
		Race.Start ();
		Race.Play ("wait 0.1");
		EnemyManager.instance.LoadRandomBot (Vector3.zero);
		Ghost ghost = (Ghost)Object.FindObjectOfType (typeof (Ghost));
		// The bot replays data from one of the first seven enemies. After 30 s it is between 290
		// and 610 along z.
		Assert.Contains (ghost.ghostData, EnemyManager.instance.enemies.Take (7).Select (e => e.ghostData));
		Race.Play ("wait 30");
		Assert.InRange (ghost.transform.position.z, 290f, 610f);
		Assert.Equal (-4f, ghost.transform.position.x);
	}

	// The scene sets the course's tier; the rival gets its vehicle, and in a battle its run.
	[Theory]
	[InlineData (true, false)]
	[InlineData (false, true)]
	[InlineData (false, false)]
	public void ABattleRivalOfTheCoursesTierReplaysItsRunUnlessAgainstAGhost (bool battle, bool againstGhost) {
		Race.Start ("Race", RaceMode.Offline, battle, againstGhost);
		// levelIdx 3 is set before any frame runs, and it picks enemies[3] as the rival.
		Race.Game.levelIdx = 3;
		Race.Play ("wait 30");
		Ghost ghost = (Ghost)Object.FindObjectOfType (typeof (Ghost));
		if (!battle && !againstGhost) {
			Assert.Null (ghost);
			return;
		}
		Enemy tier = EnemyManager.instance.enemies[3];
		Assert.Equal (tier.vehicle + "(Clone)", ghost.name);
		Assert.Equal (-4f, ghost.transform.position.x);
		Assert.Same (battle ? tier.ghostData : null, ghost.ghostData);
		// Only in a battle does the ghost carry the rival's recorded run, which takes it to z 450
		// after 30 s. Against a ghost outside a battle it has no data and stays at z 0.
		Assert.Equal (battle ? 450f : 0f, ghost.transform.position.z, 0);
	}

	[Fact]
	public void NoneGivesAnEmptyGhost () {
		Race.Start ();
		EnemyManager.instance.LoadVehicle (VehicleType.None, Vector3.zero);
		Race.Play ("wait 0.1");
		Ghost ghost = (Ghost)Object.FindObjectOfType (typeof (Ghost));
		Assert.Null (ghost.ghostData);
		// The two components are its Transform and the Ghost itself, so nothing else is attached.
		Assert.Equal (2, ghost.gameObject.GetComponentsInChildren<Component> ().Length);
	}
}
