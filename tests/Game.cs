using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes through its commands, as the program does, and returns what the
/// game printed.
/// </summary>
static class Game
{
	public const string ToLevel1 = "click play\nclick Level1\n";

	/// <summary>
	/// Starts the game afresh, as a new run of the program, and runs the commands.
	/// </summary>
	public static string Play(string commands, RuntimePlatform platform = RuntimePlatform.WindowsEditor)
	{
		mainmenu.isBack = false;
		mainmenu.MainMenuAds = true;
		return Run(() => Program.Start(platform)) + Run(commands);
	}

	/// <summary>
	/// Runs more commands in the game as it stands.
	/// </summary>
	public static string Run(string commands)
	{
		return Run(() =>
		{
			foreach (string line in commands.Split('\n'))
				Program.Run(line);
		});
	}

	static string Run(Action act)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Part<T>(string name) where T : Component
	{
		return Program.Named(name).GetComponent<T>();
	}

	public static bool Shown(string name)
	{
		return Program.Named(name).activeInHierarchy;
	}

	public static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	public static void Turned(Quaternion expected, Quaternion actual)
	{
		Assert.True(Math.Abs(expected.x - actual.x) < 1e-3 && Math.Abs(expected.y - actual.y) < 1e-3 && Math.Abs(expected.z - actual.z) < 1e-3 && Math.Abs(expected.w - actual.w) < 1e-3,
			"expected " + expected + ", was " + actual);
	}
}
