using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host's scene on a fresh saved game, of a player who has finished the tutorial unless
// asked for a new one, and keeps what the game logs.
public class TestGame : IDisposable
{
	public StringWriter log = new StringWriter();
	/// <summary>
	/// kept so that Dispose can restore the console after the log has taken it over
	/// </summary>
	TextWriter _console = Console.Out;

	public TestGame() : this(false)
	{
	}

	public TestGame(bool newPlayer)
	{
		// a new prefs file for each game; PlayerPrefs.path and the console are shared, which is
		// why the tests never run in parallel
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		PersistenceCached.ClearCache();
		UserDataManager.instance.localUser = new UserData();
		// a new save would start the tutorial, so a finished player is marked here
		if (!newPlayer)
		{
			TutorialManager.savedState = TutorialState.TutorialFinished;
		}
		App.developmentMode = true;
		Console.SetOut(log);
		Host.Start();
	}

	public string Run(string commands)
	{
		string output = "";
		foreach (string line in commands.Split('\n'))
		{
			// each line is one host command, and the outputs are joined in order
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
		// the saved game is deleted with the game, so Restart only works before Dispose
		File.Delete(PlayerPrefs.path);
	}
}
