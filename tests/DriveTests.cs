/*
 * Checks how throttle and brake input reach the wheels, the body, the sound, the smoke and the
 * driver's clips, and how the on-screen controls are sized, hidden and disabled. Input comes from
 * the Vertical axis or, with useGUIasInput set, from pressed buttons. GameInput.ForwardBackward is
 * the value the tests read back.
 */
using UnityEngine;
using Xunit;

// Driving, and the controls layout.
public class DriveTests {

	[Fact]
	public void KeyThrottleTurnsTheRearWheelAndRaisesThePitch () {
		Race.Start ();
		Race.Play ("ground;axis Vertical 1;wait 0.5");
		// Throttle spins only the rear wheel, above 10; the front wheel stays at exactly 0.
		Assert.True (Race.Vehicle.rearWheels[0].rigidbody.angularVelocity.x > 10f);
		Assert.Equal (0f, Race.Vehicle.frontWheels[0].rigidbody.angularVelocity.x);
		Assert.True (Race.Vehicle.body.audio.pitch > Race.Vehicle.minPitch);
		ParticleSystem smoke = Engine.Find ("Smoke(Clone)").particleSystem;
		Assert.True (smoke.isPlaying);
		Assert.Equal (16f, smoke.emissionRate);
		Assert.Equal (UIButton.CONTROL_STATE.ACTIVE, Race.Game.GUIList.moveButtons.moveForwardButton.controlState);
	}

	[Theory]
	[InlineData (CONTROL.TILT, 1f)]
	[InlineData (CONTROL.INVERSE_TILT, -1f)]
	public void BrakeInTheAirReversesTheWheelAndTiltsByControlMode (CONTROL control, float sign) {
		Race.Start ();
		Database.control = control;
		// Database.control is changed after the scene has loaded and still sets the tilt
		// direction. Braking in the air turns the body one way under TILT and the other way under
		// INVERSE_TILT.
		Race.Play ("ground;wait 0.1;air;axis Vertical -1;wait 0.2");
		Assert.True (Race.Vehicle.rearWheels[0].rigidbody.angularVelocity.x < 0f);
		Assert.Equal (sign, System.Math.Sign (Race.Vehicle.body.angularVelocity.x));
	}

	[Fact]
	public void ButtonsDriveAndPlayTheDriversClipsAndTheBrake () {
		Race.Start ();
		GameInput.instance.useGUIasInput = true;
		Animation driver = Race.Vehicle.driver;
		Race.Play ("ground;wait 0.1;press MoveForwardButton;wait 0.1");
		Assert.Equal (1f, GameInput.instance.ForwardBackward);
		Assert.True (driver.IsPlaying ("motorcycle_run"));
		Race.Play ("release MoveForwardButton;wait 0.1");
		Assert.Equal (0f, GameInput.instance.ForwardBackward);
		Assert.True (driver.IsPlaying ("motorcycle_idle"));
		// The bike is given a backward speed of 2 before the reverse button is pressed. The test
		// then expects the reverse clip and the brake effect to play.
		Race.Play ("speed -2;wait 0.1;press MoveReverseButton;wait 0.1");
		Assert.Equal (-1f, GameInput.instance.ForwardBackward);
		Assert.True (driver.IsPlaying ("motorcycle_reverse"));
		Assert.True (Race.Game.GetBrakeFX ().isPlaying);
	}

	[Fact]
	public void IndependentControlDrivesWithTheAlternateButtons () {
		Race.Start ();
		Database.control = CONTROL.INDEPENDENT;
		// The scene is loaded again after INDEPENDENT is chosen, because Race.Start loaded it
		// under TILT. The regular forward button then gives no input, and the one under Alt
		// drives.
		Host.Load ("Race");
		GameInput.instance.useGUIasInput = true;
		Race.Play ("press MoveButtons/MoveForwardButton;wait 0.1");
		Assert.Equal (0f, GameInput.instance.ForwardBackward);
		Race.Play ("press Alt/MoveForwardButton;wait 0.1");
		Assert.Equal (1f, GameInput.instance.ForwardBackward);
	}

	[Fact]
	public void LayoutResizesHidesAndDisablesTheControllers () {
		Race.Start ();
		Race.Play ("wait 0.1");
		TiltButtonController tilt = Engine.Find ("TiltButtons").GetComponent<TiltButtonController> ();
		PauseButtonController pause = Engine.Find ("Pause").GetComponent<PauseButtonController> ();
		MoveButtonController move = Race.Game.GUIList.moveButtons;
		// Each controller is scaled by half, and the sizes and positions asserted below are those
		// at that scale.
		tilt.Resize (0.5f);
		pause.Resize (0.5f);
		move.Resize (0.5f);
		Assert.Equal (50f, tilt.tiltFrontButton.width);
		Assert.Equal (60f, tilt.tiltFrontButton.transform.localPosition.x);
		Assert.Equal (-200f, tilt.transform.localPosition.x);
		Assert.Equal (-20f, pause.pauseButton.transform.localPosition.x);
		Assert.Equal (50f, move.moveReverseButton.height);
		move.SetVisible (false);
		Assert.False (move.IsVisible ());
		// With the gameplay controls disabled, a pressed button gives no input even though GUI
		// input is on.
		Engine.Find ("GamePlay").GetComponent<GamePlayController> ().SetEnable (false);
		GameInput.instance.useGUIasInput = true;
		Race.Play ("press MoveForwardButton;wait 0.1");
		Assert.Equal (0f, GameInput.instance.ForwardBackward);
	}
}
