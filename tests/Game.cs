using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's own scene and typed commands, each test on a fresh device.
/// </summary>
static class Game
{
	public static IngameScene Launch()
	{
		Engine.Reset();
		Program.Launch();
		return IngameScene.Current;
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Execute(line);
		}
	}

	/// <summary>
	/// What the commands print, or what the action logs when error is true.
	/// </summary>
	public static string Output(System.Action action, bool error = false)
	{
		TextWriter old = error ? System.Console.Error : System.Console.Out;
		StringWriter output = new StringWriter();
		if (error) System.Console.SetError(output); else System.Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			if (error) System.Console.SetError(old); else System.Console.SetOut(old);
		}
		return output.ToString();
	}

	public static string Output(params string[] lines)
	{
		return Output(() => Run(lines));
	}

	public static List<Fragment> Floors
	{
		get { return FragmentController.Instance.mFraglist; }
	}

	/// <summary>
	/// The side of the floor's balcony, or null.
	/// </summary>
	public static string Balcony(int floor)
	{
		Fragment f = Floors[floor];
		return f.LeftBlacony.activeSelf ? "left" : f.RightBalcony.activeSelf ? "right" : null;
	}

	/// <summary>
	/// The side with no balcony on the bottom floor nor on the one that drops onto it.
	/// </summary>
	public static string SafeSide()
	{
		return Balcony(0) == "left" || Balcony(1) == "left" ? "right" : "left";
	}

	/// <summary>
	/// Plays a run to the given score and strikes into the balcony above, holding the character
	/// dead.
	/// </summary>
	public static void HoldDeath(long score)
	{
		Run("play");
		ScoreController.Instance.Score = score;
		Run(Balcony(1));
	}
}
