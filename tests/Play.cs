/*
 * Holds the setup shared by the test classes. The static constructor finds a free loopback port,
 * builds the high-score server on it and registers the levels. Load and Do then give every test
 * one way to reset and drive a level. Tests run one at a time because this state, PlayerPrefs,
 * Time and the console log are all static.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a level of the example afresh and drives it through the example's commands.
public static class Play
{
	public static readonly string serverPrefix;
	public static readonly HighScoreServer server;
	public static StringWriter log;

	static Play()
	{
		// Port 0 lets the system choose a free port, and the listener is stopped at once so that
		// the server can use that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		serverPrefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		server = new HighScoreServer(serverPrefix);
		Levels.Register();
	}

	public static void Load(int level, params string[] prefs)
	{
		Levels.serverPrefix = serverPrefix;
		log = new StringWriter();
		Console.SetOut(log);
		// The store is cleared before the given prefs go in, so only they exist when the level
		// loads.
		PlayerPrefs.DeleteAll();
		foreach (var pref in prefs)
			Do("pref " + pref);
		Time.time = 0;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		Time.maximumDeltaTime = 1 / 3f;
		Application.isEditor = true;
		Input.mousePosition = new Vector3(400, 240, 0);
		Application.LoadLevel(level);
		// The level advances one 0.02 s step before the test inspects it.
		Do("wait 0.02");
	}

	public static string Do(params string[] commands)
	{
		string answer = null;
		foreach (var command in commands)
		{
			answer = Commands.Run(command);
			// Only show and get commands answer with text; any other command that returns
			// something fails the test.
			if (!command.StartsWith("show") && !command.StartsWith("get"))
				Assert.Null(answer);
		}
		return answer;
	}

	public static void ClearStage() =>
		Do("wait 3.1", "hit Ball Block1", "hit Ball Block2", "hit Ball Block2", "hit Ball Block3", "wait 9");

	public static GameObject Obj(string name) => Commands.Find(name);

	public static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();

	public static string Text(string name) => Get<UILabel>(name).text;
}
