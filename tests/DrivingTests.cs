/*
 * Presses, drags and releases the control pads and the steering wheel of level 1, then reads the
 * torques, brakes and rotations the car script writes to the wheel colliders and models. With the
 * gas on, each driven wheel gets a torque of 18. Reverse gives -18, and braking gives 6 on all
 * four wheels. Tests that pass RuntimePlatform.Android drive through touches, and the rest use the
 * mouse. Some tests seed PlayerPrefs with "pref" to turn on four-wheel drive or tilt steering.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
	static float Torque(string wheel)
	{
		return Game.Part<WheelCollider>(wheel).motorTorque;
	}

	static float Brake(string wheel)
	{
		return Game.Part<WheelCollider>(wheel).brakeTorque;
	}

	[Fact]
	public void MousePadsDriveBrakeAndSwitchGear()
	{
		Game.Play(Game.ToLevel1 + "press GasPad");
		Assert.Equal(730f, Program.Named("GasPad").transform.position.x, 3);
		Assert.Equal(620f, Program.Named("BreakPad").transform.position.x, 3);
		Assert.Equal(18f, Torque("wheelRL"), 3);
		Assert.Equal(18f, Torque("wheelRR"), 3);
		Assert.Equal(0f, Torque("wheelFL"));
		// Pressing the gas pad also tips its model 30 degrees about x.
		Game.Turned(Quaternion.Euler(30f, 0f, 0f), Program.Named("GasPad").transform.localRotation);
		Game.Run("release");
		Assert.Equal(0f, Torque("wheelRL"));

		Game.Run("click GearPad\npress GasPad");
		Assert.Equal("gearReverse", Game.Part<SpriteRenderer>("GearPad").sprite.name);
		Assert.Equal(-18f, Torque("wheelRR"), 3);
		string output = Game.Run("release\npress BreakPad");
		Assert.Contains("plays BRAKE", output);
		foreach (string wheel in new string[] { "wheelFL", "wheelFR", "wheelRL", "wheelRR" })
			Assert.Equal(6f, Brake(wheel), 3);
		Game.Run("release");
		Assert.Equal(0f, Brake("wheelFL"));

		// A press that lands on no pad drives nothing.
		Game.Run("press Excavator");
		Assert.Equal(0f, Torque("wheelRL") + Brake("wheelRL"));

		// Letting go after the pointer slid off the pad lets go of the gas too.
		Game.Run("release\npress GasPad\ndrag -200 100\nrelease\nwait 0.1");
		Assert.Equal(0f, Torque("wheelRL"));
	}

	[Fact]
	public void FourWheelDriveDrivesTheFrontWheelsToo()
	{
		Game.Play("pref fourwheeldrive 1\n" + Game.ToLevel1 + "press GasPad");
		Assert.Equal(18f, Torque("wheelFL"), 3);
		Assert.Equal(18f, Torque("wheelFR"), 3);

		// Braking right after the gas stops the front wheels driving too.
		Game.Play("pref fourwheeldrive 1\n" + Game.ToLevel1 + "wait 2.1\npress GasPad\nrelease\npress BreakPad", RuntimePlatform.Android);
		Assert.Equal(6f, Brake("wheelFL"), 3);
		Assert.Equal(0f, Torque("wheelFL"));
	}

	[Fact]
	public void EnginePitchClimbsWithGasAndFallsAfter()
	{
		Game.Play(Game.ToLevel1 + "press GasPad\nwait 0.5");
		AudioSource idle = Game.Part<CarController>("Tractor").carIdle_audio;
		Assert.True(idle.pitch > 1.25f);
		Game.Run("release\nwait 1");
		Assert.True(idle.pitch <= 1f);
	}

	[Fact]
	public void TouchesDriveAndANoTouchFrameClearsTheFlags()
	{
		Game.Play(Game.ToLevel1 + "wait 2.1\npress GasPad\nwait 0.1", RuntimePlatform.Android);
		Assert.Equal(18f, Torque("wheelRL"), 3);
		Game.Run("release\nwait 0.1");
		Assert.Equal(0f, Torque("wheelRL"));
		Game.Run("click joystick\nclick GearPad\npress GasPad");
		Assert.Equal("joyReverse", Game.Part<SpriteRenderer>("joystick").sprite.name);
		Assert.Equal(-18f, Torque("wheelRL"), 3);
		Game.Run("release\npress BreakPad");
		Assert.Equal(6f, Brake("wheelRL"), 3);
		// Holding the brake for another 0.1 seconds keeps it at 6. The release and a frame without
		// touches then clear it.
		Game.Run("wait 0.1");
		Assert.Equal(6f, Brake("wheelRL"), 3);
		Game.Run("release\nwait 0.1");
		Assert.Equal(0f, Brake("wheelRL"));
	}

	[Fact]
	public void HornSoundsWithMouseAndTouch()
	{
		Assert.Contains("plays horn", Game.Play(Game.ToLevel1 + "click hornButton"));
		Assert.Contains("plays horn", Game.Play(Game.ToLevel1 + "click hornButton", RuntimePlatform.Android));
	}

	[Fact]
	public void ReturnSilencesTheEngineAndPauseClampsTheWheels()
	{
		Game.Play(Game.ToLevel1 + "wait 2.1");
		AudioSource idle = Game.Part<CarController>("Tractor").carIdle_audio;
		Assert.True(idle.isPlaying);
		Game.Run("key Return");
		Assert.False(idle.isPlaying);

		// The Pause message clamps the wheels with a brake of 900 and withholds the gas. Pause
		// false lifts both.
		Game.Run("send Tractor Pause true\npress GasPad");
		Assert.Equal(900f, Brake("wheelFR"), 3);
		Assert.Equal(0f, Torque("wheelRL"));
		Game.Run("release\nsend Tractor Pause false\npress GasPad");
		Assert.Equal(0f, Brake("wheelFR"));
		Assert.Equal(18f, Torque("wheelRL"), 3);
	}

	[Fact]
	public void RotBumpTriplesTheEnginePower()
	{
		Game.Play(Game.ToLevel1 + "collide ramp\npress GasPad");
		// 54 is three times the usual 18 while the car touches the ramp. Separating brings it back
		// to 18 within 0.1 seconds.
		Assert.Equal(54f, Torque("wheelRL"), 3);
		Game.Run("separate ramp\nwait 0.1");
		Assert.Equal(18f, Torque("wheelRL"), 3);
	}

	[Fact]
	public void DisksFollowTheTiltInSteeringModeAndTyresTurnWithRpm()
	{
		Game.Play("pref steering 1\n" + Game.ToLevel1 + "tilt 0.5\nwait 0.1");
		// A tilt of 0.5 turns the front disks 10 degrees about y.
		Game.Turned(Quaternion.Euler(0f, 10f, 0f), Program.Named("diskFL").transform.localRotation);

		Game.Part<WheelCollider>("wheelRR").rpm = 100f;
		Game.Run("wait 1");
		// 100 rpm is 100 turns of 360 degrees a minute, which is 600 degrees a second. After one
		// second the tyre has therefore turned 600 degrees about x.
		Game.Turned(Quaternion.Euler(600f, 0f, 0f), Program.Named("tyreRR").transform.localRotation);
	}

	[Fact]
	public void TheSteeringWheelSteersTheFrontWheelsAndRecentres()
	{
		Game.Play(Game.ToLevel1 + "press steeringWheel\ndrag 60 0\ndrag 0 -60\ndrag -60 0");
		// The three drags sweep the wheel 90 degrees clockwise, which turns its model -90 about z.
		// The front wheels steer the wheel angle divided by 27: 90 / 27 ≈ 3.333 degrees.
		Assert.Equal(90f / 27f, Game.Part<WheelCollider>("wheelFL").steerAngle, 3);
		Assert.Equal(90f / 27f, Game.Part<WheelCollider>("wheelFR").steerAngle, 3);
		Game.Turned(Quaternion.Euler(0f, 90f / 27f, 0f), Program.Named("diskFR").transform.localRotation);
		Game.Turned(Quaternion.Euler(0f, 0f, -90f), Program.Named("steeringWheel").transform.localRotation);
		Game.Run("release");
		Assert.Equal(0f, Game.Part<WheelCollider>("wheelFL").steerAngle);

		// An anticlockwise sweep turns left.
		Game.Run("press steeringWheel\ndrag 60 0\ndrag 0 60");
		// This shorter sweep is 45 degrees the other way, so the steer is -45 / 27 ≈ -1.667.
		Assert.Equal(-45f / 27f, Game.Part<CarController>("Tractor").steer, 3);
		Rotation.stopsteer = true;
		// With stopsteer set, the next drag recentres the steer to zero and clears the flag.
		Game.Run("drag 0 -60");
		Assert.Equal(0f, Game.Part<CarController>("Tractor").steer);
		Assert.False(Rotation.stopsteer);
	}

	[Fact]
	public void TheSteeringWheelStopsAtMaxSteerAndSteersNothingWhenDisabled()
	{
		Game.Play(Game.ToLevel1);
		Game.Part<CarController>("Tractor").maxSteer = 1f;
		Game.Run("press steeringWheel\ndrag 60 0\ndrag 0 -60\ndrag -60 0");
		// A maxSteer of 1 caps the 3.333 that the same sweep gave before.
		Assert.Equal(1f, Game.Part<CarController>("Tractor").steer, 3);
		Game.Run("release");

		// With the Rotation component off, the same sweep leaves the front wheels straight.
		Game.Part<Rotation>("Tractor").enabled = false;
		Game.Run("press steeringWheel\ndrag 60 0\ndrag 0 -60");
		Assert.Equal(0f, Game.Part<WheelCollider>("wheelFL").steerAngle);
	}

	[Fact]
	public void SkidMarksFollowTheSlipAndShowOnDemand()
	{
		// A forward slip of 1 on one wheel brings out the marks and the smoke, and sounds the
		// brake once over half a second.
		string output = Game.Play(Game.ToLevel1 + "slip wheelRL 1 0\nwait 0.5");
		Assert.True(Game.Shown("skidmarks") && Game.Shown("skidsmoke"));
		Assert.Equal(1, Game.Count(output, "plays BRAKE"));
		Game.Run("slip wheelRL 0 0.9\nwait 0.1");
		Assert.True(Game.Shown("skidmarks"));
		// A sideways slip of 0.9 kept the marks showing, while 0.5 hides both marks and smoke.
		Game.Run("slip wheelRL 0 0.5\nwait 0.1");
		Assert.False(Game.Shown("skidmarks") || Game.Shown("skidsmoke"));

		// ShowSkidMarks shows the marks for about two seconds: they are still shown at 1.9 and
		// gone by 2.1.
		Game.Run("send wheelRL ShowSkidMarks\nwait 1.9");
		Assert.True(Game.Shown("skidmarks") && Game.Shown("skidsmoke"));
		Game.Run("wait 0.2");
		Assert.False(Game.Shown("skidmarks"));
	}

	[Fact]
	public void InnerCamButtonTogglesTheInnerCamera()
	{
		Game.Play(Game.ToLevel1 + "click innerCamButton");
		Camera inner = Game.Part<Camera>("innerCamView");
		Assert.True(inner.enabled);
		Game.Run("click innerCamButton");
		Assert.False(inner.enabled);
	}
}
