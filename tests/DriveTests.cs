using UnityEngine;
using Xunit;

public class DriveTests {

	[Fact]
	public void KeyThrottleTurnsTheRearWheelAndRaisesThePitch () {
		Race.Start ();
		Race.Play ("ground;axis Vertical 1;wait 0.5");
		Assert.True (Race.Vehicle.rearWheels[0].rigidbody.angularVelocity.x > 10f);
		Assert.Equal (0f, Race.Vehicle.frontWheels[0].rigidbody.angularVelocity.x);
		Assert.True (Race.Vehicle.body.audio.pitch > Race.Vehicle.minPitch);
		Assert.Equal (UIButton.CONTROL_STATE.ACTIVE, Race.Game.GUIList.moveButtons.moveForwardButton.controlState);
	}
}
