/*
 * Walks through the main menu and the level selection. It checks the ads set up and shown around
 * scene loads, the link buttons, the exit dialog reached by a click or by Escape, and which level
 * buttons answer. Level N loads scene N + 1, the selection is scene 1 and the menu is scene 0.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PlayLoadsTheSelectionAndComingBackShowsTheGameEndAd()
	{
		string output = Game.Play("click play\nclick back");
		// Only the output before the selection loads is searched here, so the game-end ad must not
		// show on the first visit to the menu. Game.Play clears mainmenu.isBack before each run.
		string first = output.Substring(0, output.IndexOf("scene 1 LevelSelection loaded"));
		Assert.Contains("ads: banner banner-unit set up at TopLeft", first);
		Assert.Contains("ads: loads exit-interstitial", first);
		Assert.DoesNotContain("ads: shows game-end-interstitial", first);
		Assert.Contains("plays collides", first);
		Assert.EndsWith("scene 0 MainMenu loaded\nads: banner banner-unit set up at TopLeft\nads: loads exit-interstitial\nads: loads game-end-interstitial\nads: shows the banner\nads: shows game-end-interstitial\n", output);
	}

	[Fact]
	public void MenuButtonsOpenLinksAndTheExitDialog()
	{
		string output = Game.Play("click moreapps\nclick feedback\nclick exit");
		Assert.Contains("opens market://", output);
		Assert.Contains("opens mailto:", output);
		Assert.True(Game.Shown("dialogexit"));
		Assert.False(Game.Shown("play") || Game.Shown("feedback") || Game.Shown("moreapps"));
		Game.Run("click no");
		Assert.False(Game.Shown("dialogexit"));
		Assert.True(Game.Shown("play") && Game.Shown("feedback") && Game.Shown("moreapps"));
		Assert.False(FrameLoop.quit);
		Assert.Contains("quits", Game.Run("click exit\nclick yes"));
		Assert.True(FrameLoop.quit);
	}

	[Fact]
	public void EscapeAlternatesTheExitAdAndTheExitDialog()
	{
		string output = Game.Play("key Escape");
		Assert.Contains("ads: shows exit-interstitial", output);
		Assert.False(Game.Shown("dialogexit"));
		Game.Run("key Escape");
		Assert.True(Game.Shown("dialogexit"));
		Assert.False(Game.Shown("play"));
	}

	[Fact]
	public void OnlyOpenLevelsAnswerAndOpenOnesLoadTheirScene()
	{
		Game.Play("click play");
		Assert.Equal(1, Game.Part<LevelSelection>("LevelSelection").levelOpen);
		Assert.True(Game.Part<BoxCollider>("Level1").enabled);
		// With LevelOpen at 1, level 1 takes clicks and its sprite is hidden. Level 2 takes no
		// clicks and shows its sprite.
		Assert.False(Game.Part<SpriteRenderer>("Level1").enabled);
		Assert.False(Game.Part<BoxCollider>("Level2").enabled);
		Assert.True(Game.Part<SpriteRenderer>("Level2").enabled);
		Assert.DoesNotContain("loaded", Game.Run("click Level2"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("scene 2 Level1 loaded", Game.Run("click Level1"));

		// A stored LevelOpen of 15 comes back as 10 once level 10 is chosen, and that level loads
		// as scene 11.
		Game.Play("pref LevelOpen 15\nclick play\nclick Level10");
		Assert.Equal(10, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(11, Application.loadedLevel);
	}

	[Fact]
	public void EscapeLeavesTheSelectionForTheMenu()
	{
		string output = Game.Play("click play\nkey Escape");
		Assert.Contains("scene 1 LevelSelection loaded", output);
		Assert.Equal(0, Application.loadedLevel);
	}
}
