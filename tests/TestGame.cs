using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host's scene on a fresh saved game and keeps what the game logs.
public class TestGame : IDisposable
{
	public StringWriter log = new StringWriter();
	TextWriter _console = Console.Out;

	public TestGame()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		App.developmentMode = true;
		Console.SetOut(log);
		Host.Start();
	}

	public string Run(string commands)
	{
		string output = "";
		foreach (string line in commands.Split('\n'))
		{
			output += Host.Command(line);
		}
		return output;
	}

	// the host run again on the same saved game
	public void Restart()
	{
		Host.Start();
	}

	public static Resource Resource(string name)
	{
		return PrefabReference.GetReference<Resource>("Resource/" + name);
	}

	public static string ServerConfig()
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "config.json"));
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		File.Delete(PlayerPrefs.path);
	}
}
