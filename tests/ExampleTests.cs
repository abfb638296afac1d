/*
 * Runs Program.Main twice on a fresh save folder and checks its console report, so the second run
 * must read what the first run saved.
 */
using UnityEngine;
using System;
using System.IO;
using Xunit;

public class ExampleTests
{
	private static string Run(params string[] _args)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			// Console.Out is restored in the finally block even when Main throws or the assert
			// fails.
			Assert.Equal(0, Program.Main(_args));
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void ExamplePlaysTheRunsEndAndContinuesThePlayer()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "runbot-tests", Guid.NewGuid().ToString("N"));
		string first = Run("300", "40", "1234.5");
		Assert.Contains("Battery cells: 300\n", first);
		Assert.Contains("Rank: 5\n", first);
		Assert.DoesNotContain("CurrentSkin", first);

		string second = Run("300", "40", "1234.5");
		Assert.Contains("CurrentSkin", second);
		// The second run adds to the first: cells are 300 + 300 = 600, coins are 40 + 40 = 80, and
		// experience is 1234.5 × 2 = 2469.
		Assert.Contains("Battery cells: 600\nBravo coins: 80\nExperience: 2469\nRank: 7\nBest record: 1234.5", second);
	}
}
