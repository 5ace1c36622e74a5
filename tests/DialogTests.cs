/*
 * Sends dialog and button messages to MainCamera and checks what each dialog shows, hides and
 * records. Success writes progress to PlayerPrefs and plays its sound. About a second later it
 * sets the time scale to zero and hides the pads. The failed, game-over and times-up dialogs pause
 * the game and stop the gas. The level clock starts at 120 seconds, counts down while the level
 * runs and stops with the level. Each "pref" command seeds a PlayerPrefs value before the menu
 * runs.
 */
using UnityEngine;
using Xunit;

public class DialogTests
{
	[Fact]
	public void SuccessRecordsProgressThenStopsTimeAndHidesTheControls()
	{
		string output = Game.Play("pref LevelOpen 2\npref Cash 500\nclick play\nclick Level2\nsend MainCamera Dia_Success");
		Assert.Contains("plays LevelComplete", output);
		Assert.True(Game.Shown("success") && Game.Shown("allBG"));
		Assert.False(Game.Shown("pause"));
		Assert.True(TimeController.isGamePaused);
		// Finishing level 2 with LevelOpen at 2 opens level 3 and raises Cash from 500 to 1000.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
		Assert.True(Game.Shown("GasPad"));
		Game.Run("wait 1.1");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Game.Shown("GasPad") || Game.Shown("BreakPad") || Game.Shown("GearPad") || Game.Shown("innerCamView"));

		// Progress already higher stays as it is.
		Game.Play("pref LevelOpen 9\npref Cash 5000\nclick play\nclick Level2\nsend MainCamera Dia_Success");
		Assert.Equal(9, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(5000, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void FailedWorksOnceOnly()
	{
		string output = Game.Play(Game.ToLevel1 + "send MainCamera Dia_Failed\nsend MainCamera Dia_Failed");
		Assert.Equal(1, Game.Count(output, "plays LEVEL FAIL"));
		Assert.True(Game.Shown("failed") && Game.Shown("allBG"));
		Assert.False(Game.Shown("GasPad"));
		Assert.True(TimeController.isGamePaused);
	}

	[Fact]
	public void PausedShowsAndHidesAndResumeLetsTheLevelRun()
	{
		Game.Play(Game.ToLevel1 + "send MainCamera Dia_Paused true");
		Assert.True(Game.Shown("paused") && Game.Shown("allBG"));
		Assert.False(Game.Shown("GasPad"));
		Game.Run("send MainCamera Dia_Paused false");
		Assert.False(Game.Shown("paused") || Game.Shown("allBG"));
		Assert.True(Game.Shown("GasPad"));

		Game.Run("send MainCamera Dia_Paused true");
		// Sets the frozen state directly, so Btn_Resume is checked against a paused level whatever
		// Dia_Paused itself sets.
		TimeController.isGamePaused = true;
		Time.timeScale = 0f;
		Game.Run("send MainCamera Btn_Resume");
		Assert.False(Game.Shown("paused"));
		Assert.True(Game.Shown("GasPad"));
		Assert.False(TimeController.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Rotation.stopsteer);
	}

	[Fact]
	public void GameOverAndTimesUpFreezeTheLevel()
	{
		Game.Play(Game.ToLevel1 + "send MainCamera Dia_GameOver\npress GasPad");
		Assert.True(Game.Shown("gameover") && Game.Shown("allBG"));
		Assert.Equal(0f, Game.Part<WheelCollider>("wheelRL").motorTorque);

		Game.Play(Game.ToLevel1 + "send MainCamera Dia_TimesUp\nwait 1");
		Assert.True(Game.Shown("timesup"));
		Assert.True(TimeController.isGamePaused);
		// The clock has not moved through the second of waiting, because times up stops it along
		// with the level.
		Assert.Equal(120f, Game.Part<TimeController>("TimeController").levelTime, 1);
	}

	[Fact]
	public void ButtonsLoadTheMenuTheSameLevelAndTheNext()
	{
		// Level1 is scene 2, so Btn_Next loads scene 3. Inside that level, Btn_Restart reloads
		// scene 3 and Btn_Main goes to scene 0.
		Assert.Contains("scene 3 Level2 loaded", Game.Play(Game.ToLevel1 + "send MainCamera Btn_Next\nwait 0.1"));
		Assert.Contains("scene 3 Level2 loaded", Game.Run("send MainCamera Btn_Restart\nwait 0.1"));
		Assert.Contains("scene 0 MainMenu loaded", Game.Run("send MainCamera Btn_Main\nwait 0.1"));
	}

	[Fact]
	public void LevelLoadedAfterASuccessIsPlayable()
	{
		Game.Play(Game.ToLevel1 + "send MainCamera Dia_Success\nwait 1.1\nsend MainCamera Btn_Next\nwait 0.1\npress GasPad");
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(TimeController.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(18f, Game.Part<WheelCollider>("wheelRL").motorTorque, 3);
	}

	[Fact]
	public void ClockCountsDownStopsWithTheLevelAndEndsInTimesUp()
	{
		Game.Play(Game.ToLevel1 + "wait 2");
		TimeController clock = Game.Part<TimeController>("TimeController");
		Assert.Equal(118f, clock.levelTime, 1);
		Game.Run("send MainCamera Dia_Success\nwait 0.5");
		Assert.Equal(118f, clock.levelTime, 1);

		Game.Play(Game.ToLevel1);
		// With half a second left, the 0.6-second wait runs the clock out, so the gas press that
		// follows must give no torque.
		Game.Part<TimeController>("TimeController").levelTime = 0.5f;
		Game.Run("wait 0.6\npress GasPad");
		Assert.True(TimeController.isTimeOver);
		Assert.True(Game.Shown("timesup"));
		Assert.Equal(0f, Game.Part<WheelCollider>("wheelRL").motorTorque);
	}
}
