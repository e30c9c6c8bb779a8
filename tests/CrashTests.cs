/*
 * Checks what a crash and a drowning do to the run, and that harmless touches leave it going. Each
 * test loads the race and uses "hit" to make the vehicle touch a named object.
 */
using UnityEngine;
using Xunit;

// Crash and drown.
public class CrashTests {

	[Fact]
	public void AHazardCrashesTheRun () {
		Race.Start ();
		// After the crash the camera follows the driver's ragdoll bone at x offset -5. The driver
		// is detached with physics on, and the body loses its constraints and its dead trigger.
		Race.Play ("ground;axis Vertical 1;wait 0.5;hit Rock;wait 0.1");
		Motorcycle_Controller mc = Race.Vehicle;
		Assert.True (Race.Game.isDead);
		Assert.Equal (GameManager.LoseState.Crash, Race.Game.loseState);
		Assert.False (GameInput.instance.isInputActive);
		Assert.False (mc.enabled);
		Assert.Equal ("Driver_Bip001", CamMarker.instance.GetCameraFollow ().target.name);
		Assert.Equal (-5f, CamMarker.instance.GetCameraFollow ().offset.x);
		Rigidbody bone = mc.driver.transform.FindChild ("Driver_Bip001").rigidbody;
		Assert.False (bone.isKinematic);
		Assert.True (bone.collider.enabled);
		Assert.Null (mc.driver.transform.parent);
		Assert.Equal (RigidbodyConstraints.None, mc.body.constraints);
		Assert.True (Race.Game.sounds[0].isPlaying);
		Assert.Null (mc.body.GetComponent<DeadTrigger> ());
		Assert.False (mc.body.collider.isTrigger);
	}

	[Fact]
	public void WaterDrownsWithASplash () {
		Race.Start ();
		// The water surface is moved to y -3 so the splash can be checked against that height.
		Engine.Find ("waterTop").transform.position = new Vector3 (0f, -3f, 400f);
		Race.Play ("wait 0.1;hit waterTop");
		Assert.Equal (GameManager.LoseState.Drown, Race.Game.loseState);
		Assert.Equal (-3f, Race.Game.waterSplash.position.y);
		Assert.True (Race.Game.waterSplash.GetComponentsInChildren<ParticleSystem> ()[0].isPlaying);
		Assert.Null (CamMarker.instance.GetCameraFollow ().target);
		Assert.Equal (0.4f, Race.Vehicle.body.audio.pitch);
	}

	[Fact]
	public void PickupsMarkersAndTheFinishLineDoNotEndTheRun () {
		Race.Start ();
		// On the Wheel layer, Rock's hit must not crash the run, just like the pickups, the marker
		// and the finish line.
		Engine.Find ("Rock").layer = LayerMask.NameToLayer ("Wheel");
		Race.Play ("wait 0.1;hit Coin;hit Gas;hit FinishLine;hit Rock;wait 0.1");
		Assert.False (Race.Game.isDead);
		Assert.True (GameInput.instance.isInputActive);
	}
}
