using UnityEngine;
using System.Collections;

// The game's root object: on start it loads the configuration from the server.
public class App : MonoBehaviour
{
	public static App instance;
	/// <summary>
	/// Read once, when the type is first used. It is true only when the config string is exactly
	/// "true".
	/// </summary>
	public static bool developmentMode = Config.instance.GetString("developmentMode", "false") == "true";

	// the platform the game runs as; its lower case keys the config's iap lists
	public string Platform
	{
		get { return Config.instance.GetString("platform", "Standalone"); }
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		ConfigApi configApi = new ConfigApi();
		configApi.callback = OnConfigLoaded;
		configApi.GetConfig();
	}

	void OnConfigLoaded(ApiResponse response)
	{
		if (!response.success)
		{
			Debug.LogError("Unable to load the config from the server: " + response.error);
			return;
		}

		if (!GameConfigFactory.LoadConfigJson(response.dataString))
		{
			Debug.LogError("The config from the server was refused");
			return;
		}

		Debug.Log("Config loaded");
		// what the saved game holds as crafting is queued again
		CraftList army = PrefabReference.GetReference<CraftList>("Crafts/Lists/Army");
		// Unit crafts are queued first, then each army craft's upgrade list goes on the forge
		// queue.
		PrefabReference.GetReference<CraftQueue>("Crafts/Queues/Units").QueueSavedCrafts(army);
		foreach (Craft craft in army.crafts)
		{
			if (craft.UpgradeList != null)
			{
				PrefabReference.GetReference<CraftQueue>("Crafts/Queues/Forge").QueueSavedCrafts(craft.UpgradeList);
			}
		}
		// Reached only when the config loaded and was accepted. On either failure, no base is
		// loaded and no tutorial starts.
		ScenarioFactory.LoadPlayerBase();
		if (!TutorialManager.HasCompletedTutorial)
		{
			TutorialManager.instance.StartTutorial();
		}
		StartCoroutine(PingServer());
	}

	// so that notifications arrive while the player does nothing
	IEnumerator PingServer()
	{
		// Runs for the life of the app, pinging once every serverPingTime seconds.
		while (true)
		{
			yield return new WaitForSeconds(GameConstants.instance.serverPingTime);
			new PingApi().Ping();
		}
	}
}
