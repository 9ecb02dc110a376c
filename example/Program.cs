// The start: does the engine's part. It starts the high-score server stand-in, registers the
// levels, loads the menu and turns each typed command into input, contacts and frames.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Levels.serverPrefix = Environment.GetEnvironmentVariable("HIGHSCORE_SERVER") ?? Levels.serverPrefix;
		using var server = new HighScoreServer(Levels.serverPrefix);
		Levels.Register();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Application.LoadLevel(0);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				string answer = Commands.Run(line);
				if (answer != null)
					Console.WriteLine(answer);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
