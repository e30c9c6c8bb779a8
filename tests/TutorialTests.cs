/*
 * Walks the tutorial scene through its phases: throttle, reverse, the gas pickup, airtime and the
 * finish. Each phase is reached by tapping buttons or hitting named triggers. Throttle and Brake
 * look up the two move buttons so the tests can see which phase enables them.
 */
using UnityEngine;
using Xunit;

// The tutorial.
public class TutorialTests {

	static UIButton Throttle { get { return Engine.Find ("MoveButtons/MoveForwardButton").GetComponent<UIButton> (); } }
	static UIButton Brake { get { return Engine.Find ("MoveButtons/MoveReverseButton").GetComponent<UIButton> (); } }

	[Fact]
	public void ThePhasesLeadFromThrottleToTheGarage () {
		Race.Start ("Tutorial");
		Race.Play ("ground;wait 1.3");
		// Within 1.3 s the tutorial freezes time, until the throttle button is tapped and held.
		Assert.Equal (0f, Time.timeScale);
		Race.Play ("tap MoveForwardButton;press MoveForwardButton;wait 0.5");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Race.Vehicle.rearWheels[0].rigidbody.angularVelocity.x > 0f);
		Assert.Equal ("Jump over the ramp in front", Engine.Find ("TutorialText").GetComponent<SpriteText> ().Text);
		// The backward trigger disables the throttle and enables the brake. Picking up the gas
		// enables the throttle again.
		Race.Play ("hit go_backward_tutorial_trigger");
		Assert.Equal (UIButton.CONTROL_STATE.DISABLED, Throttle.controlState);
		Assert.Equal (UIButton.CONTROL_STATE.NORMAL, Brake.controlState);
		Assert.Equal ("Hold Brake Button to go backward", Engine.Find ("TutorialText").GetComponent<SpriteText> ().Text);
		Race.Play ("tap MoveReverseButton;press MoveReverseButton;wait 0.3;release MoveReverseButton;hit item_gas");
		Assert.Equal (UIButton.CONTROL_STATE.NORMAL, Throttle.controlState);
		Race.Play ("hit go_airtime_tutorial_trigger;press MoveForwardButton;wait 0.5;release MoveForwardButton");
		// In the airtime phase, half a second of throttle tilts the body to 45–55 degrees, and 0.3
		// s of brake turns it back by 25–35.
		float tilted = Race.Vehicle.body.transform.localEulerAngles.z;
		Assert.InRange (tilted, 45f, 55f);
		Race.Play ("press MoveReverseButton;wait 0.3");
		Assert.InRange (Race.Vehicle.body.transform.localEulerAngles.z, tilted - 35f, tilted - 25f);
		// The OK button and the congratulation text appear only after about two more seconds.
		// Tapping OK removes the button and frees the body from kinematic mode.
		Assert.Null (Engine.Find ("ButtonOK"));
		Race.Play ("wait 1.8;release MoveReverseButton");
		Assert.Equal ("Congratulation!", Engine.Find ("InAirText").GetComponent<SpriteText> ().Text);
		Race.Play ("tap ButtonOK;wait 0.1");
		Assert.Null (Engine.Find ("ButtonOK"));
		Assert.False (Race.Vehicle.body.isKinematic);
		Race.Play ("hit go_finish_tutorial_trigger;wait 0.1");
		Assert.Equal ("Garage", Application.loadedLevelName);
	}

	[Fact]
	public void GoGarageLeavesTheStoppedTutorialForTheGarage () {
		Race.Start ("Tutorial");
		Race.Play ("ground;wait 1.3;tap GoGarage;wait 0.1");
		Assert.Equal ("Garage", Application.loadedLevelName);
		// Leaving through GoGarage restores the normal time scale.
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TheBrakeDoesNothingBeforeTheReversePhase () {
		Race.Start ("Tutorial");
		Race.Play ("ground;wait 1.3;tap MoveForwardButton;press MoveReverseButton;wait 0.5");
		// Before the reverse phase the brake button is disabled, so holding it gives no input and
		// leaves the rear wheel still.
		Assert.Equal (UIButton.CONTROL_STATE.DISABLED, Brake.controlState);
		Assert.Equal (0f, GameInput.instance.ForwardBackward);
		Assert.Equal (0f, Race.Vehicle.rearWheels[0].rigidbody.angularVelocity.x);
	}

	[Fact]
	public void ACrashInTheTutorialReloadsIt () {
		Race.Start ("Tutorial");
		GameManager before = Race.Game;
		Race.Play ("wait 0.1;hit Rock;wait 0.1");
		Assert.Equal ("Tutorial", Application.loadedLevelName);
		// A crash reloads the tutorial with a new GameManager that starts alive.
		Assert.NotSame (before, Race.Game);
		Assert.False (Race.Game.isDead);
	}
}
