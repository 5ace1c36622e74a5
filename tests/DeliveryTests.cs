/*
 * Plays level 1 through the delivery: parking at the loading stop, the sand pouring into the
 * trolley, the unloading stop and the success dialog at the end. It also covers a trigger that is
 * not a stop, the fireworks, the turning excavator and the task-complete delay. Each test starts
 * afresh with Game.Play and then moves time on with "wait" commands through Game.Run, so each
 * group of asserts is a checkpoint on one timeline. Times count from the last command that entered
 * a stop. The waits in the first test add up to 7.1 seconds, the point at which the second test
 * enters the unloading stop.
 */
using UnityEngine;
using Xunit;

public class DeliveryTests
{
	[Fact]
	public void LoadingStopHoldsTheTractorWhileTheSandPours()
	{
		string output = Game.Play(Game.ToLevel1 + "enter Parking");
		Transform tractor = Program.Named("Tractor").transform;
		Assert.Equal(0f, tractor.position.x);
		Assert.Equal(300f, tractor.position.z);
		Assert.Equal(260f, Program.Named("trolly").transform.position.z);
		Assert.True(Game.Part<Rigidbody>("Tractor").isKinematic && Game.Part<Rigidbody>("trolly").isKinematic);
		Assert.Contains("plays coin sound", output);
		Assert.Equal("100", Game.Part<TextMesh>("score").text);
		Assert.True(Game.Shown("excavatorSand") && Game.Shown("unloadParking"));
		Assert.False(Game.Shown("Parking"));
		// The checks after this wait fall 0.1, 3.4, 5.0, 6.6 and 7.1 seconds after entering the
		// stop. At those points the sand is hidden, then growing, then full with the tractor still
		// held, and at the end the tractor and trolley are free again.
		Game.Run("wait 0.1");
		Game.Turned(Quaternion.Euler(1.1458f, -36.8699f, 0f), Program.Named("arrow").transform.rotation);

		Game.Run("wait 3.3");
		Assert.False(Game.Shown("sandInTruck"));
		Game.Run("wait 1.6");
		float half = Program.Named("sandInTruck").transform.localScale.y;
		Assert.True(half > 0.1f && half < 0.5f);
		Game.Run("wait 1.6");
		Assert.Equal(0.529983f, Program.Named("sandInTruck").transform.localScale.y, 4);
		Assert.True(Game.Part<Rigidbody>("Tractor").isKinematic);
		Game.Run("wait 0.5");
		Assert.False(Game.Shown("excavatorSand"));
		Assert.False(Game.Part<Rigidbody>("Tractor").isKinematic || Game.Part<Rigidbody>("trolly").isKinematic);
	}

	[Fact]
	public void UnloadingStopSwitchesTractorsAndEndsInSuccess()
	{
		Game.Play(Game.ToLevel1 + "enter Parking\nwait 7.1\nenter unloadParking");
		Assert.Equal("200", Game.Part<TextMesh>("score").text);
		Assert.False(Game.Shown("unloadParking") || Game.Shown("tractorBody"));
		Assert.True(Game.Shown("tractorBody2") && Game.Shown("sandFlow"));
		Assert.False(Game.Part<Rotation>("Tractor").enabled);
		// Checks fall 2.1, 4.6, 5.1 and 5.7 seconds after entering the unloading stop. By then the
		// engine sound is off, the sand flow is done, success shows with steering back on, and the
		// ground sand has grown.
		Game.Run("wait 2.1");
		Assert.False(Game.Part<CarController>("Tractor").carIdle_audio.isPlaying);
		Assert.False(Game.Shown("success"));
		Game.Run("wait 2.5");
		Assert.False(Game.Shown("sandFlow"));
		Assert.Equal(0.05826267f, Program.Named("Tractor2SandInTrolly").transform.localScale.y, 4);
		Game.Run("wait 0.5");
		Assert.True(Game.Shown("success"));
		Assert.True(Game.Part<Rotation>("Tractor").enabled);
		Game.Run("wait 0.6");
		Assert.Equal(0.6356621f, Program.Named("GroundSand").transform.localScale.x, 4);
	}

	[Fact]
	public void ATriggerThatIsNoParkingSpotChangesNothing()
	{
		Game.Play(Game.ToLevel1 + "enter ramp\nwait 8");
		Assert.Equal("0", Game.Part<TextMesh>("score").text);
		Assert.False(Game.Part<Rigidbody>("Tractor").isKinematic);
		Assert.True(Game.Shown("Parking"));
		Assert.False(Game.Shown("unloadParking"));
	}

	[Fact]
	public void ParkingCollisionThrowsFireworksThatGoAfterFourSeconds()
	{
		// The ramp collision comes first and makes no copy, so exactly one clone exists after the
		// Parking collision.
		Game.Play(Game.ToLevel1 + "collide ramp\ncollide Parking\nwait 0.1");
		GameObject copy = Program.Named("fireworks(Clone)");
		Assert.True(copy.activeInHierarchy);
		Assert.Equal(300f, copy.transform.position.z);
		Game.Turned(Quaternion.Euler(-90f, 0f, 0f), copy.transform.rotation);
		Assert.Equal(1, FrameLoop.objects.FindAll(o => o.name == "fireworks(Clone)").Count);
		Game.Run("wait 4");
		Assert.DoesNotContain(copy, FrameLoop.objects);
		Assert.False(Game.Shown("fireworks"));
	}

	[Fact]
	public void ExcavatorTurnsEighteenDegreesASecond()
	{
		Game.Play(Game.ToLevel1);
		Transform excavator = Program.Named("Excavator").transform;
		// Resetting to identity first means the expected rotation after one second is a plain 18
		// degrees about y.
		excavator.rotation = Quaternion.identity;
		Game.Run("wait 1");
		Game.Turned(Quaternion.Euler(0f, 18f, 0f), excavator.rotation);
	}

	[Fact]
	public void TaskCompleteShowsTheSuccessDialogAfterItsDelay()
	{
		Game.Play(Game.ToLevel1);
		new GameObject("task").AddComponent<taskComplete>();
		Game.Run("wait 4.7");
		Assert.False(Game.Shown("success"));
		string output = Game.Run("wait 0.5");
		Assert.True(Game.Shown("success"));
		Assert.Equal(1, Game.Count(output, "plays LevelComplete"));
	}
}
