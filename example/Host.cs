// The host: does Unity's part for the game. It builds the scene's root objects, starts the server
// stand-in on the client's apiUrl, and carries out the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	public static GameServer.Server server;

	/// Builds the scene that Unity's scene file would hold, on a fresh engine.
	public static void Start()
	{
		server = GameServer.Server.Start(Config.instance.GetString("apiUrl", ""));
		Engine.Reset();
		PersistenceCached.ClearCache();
		ApiManager.NumPendingRequests = 0;
		ScenarioFactory.baseAttacker = null;

		GameObject app = new GameObject("App");
		Prefab.NewComponent<Locale>("Locale", app.transform);
		app.AddComponent<App>();

		Prefab.NewComponent<RegisteredGameobjects>("ScenarioRoot", null).registeredName = RegisteredGameObjectNames.ScenarioRootTransform;

		new GameObject("UIDialogManager").AddComponent<UIDialogManager>();

		GameObject uiRoot = new GameObject("UI Root");
		PrefabReference.GetInstance<RegisteredGameobjects>("Interface/TopResourcesUI", uiRoot.transform);
		GameObject devMode = Prefab.NewGameObject("DevModeIndicator", uiRoot.transform);
		devMode.AddComponent<UILabel>().text = "Development Mode";
		devMode.AddComponent<DevModeIndicator>();
		PrefabReference.GetInstance<Transform>("Interface/BattlePanel", uiRoot.transform);

		TutorialManager tutorialManager = new GameObject("TutorialManager").AddComponent<TutorialManager>();
		tutorialManager.uiRootTransform = uiRoot.transform;
		tutorialManager.messageLabel = Prefab.NewComponent<UILabel>("TutorialMessage", uiRoot.transform);
		tutorialManager.messageLabel.enabled = false;
		GameObject syncing = Prefab.NewGameObject("SyncingIndicator", uiRoot.transform);
		syncing.AddComponent<UILabel>().text = "Syncing...";
		syncing.AddComponent<SyncingDialog>();
	}

	/// Carries out one command line; returns what it prints.
	public static string Command(string line)
	{
		int comment = line.IndexOf('#');
		if (comment >= 0)
		{
			line = line.Substring(0, comment);
		}
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		switch (words[0])
		{
			case "frames":
				Engine.Run(int.Parse(words[1]));
				return "";
			case "wait":
				Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
				return "";
			case "click":
				return Click(words[1]);
			case "press":
				GameObject pressed = FindClickable(words[1]);
				if (pressed == null)
				{
					return "nothing to press named " + words[1] + "\n";
				}
				pressed.SendMessage("OnPress", true);
				Engine.RunSeconds(float.Parse(words[2], CultureInfo.InvariantCulture));
				pressed.SendMessage("OnPress", false);
				return "";
			case "show":
				return Show();
			case "drag":
				return Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
			case "notify":
				server.Notify(words[1], System.Text.Json.Nodes.JsonNode.Parse(line.Trim().Split(' ', 3)[2]));
				return "";
			default:
				return "unknown command: " + words[0] + "\n";
		}
	}

	/// Drags a troop of that type from the troop bar onto tile (x, y), as a finger would.
	static string Drag(string unitName, float x, float y)
	{
		RtsUnitSourceManager troopBar = RtsUnitSourceManager.instance;
		if (troopBar == null || !troopBar.BeginDrag(unitName))
		{
			return "no " + unitName + " to drag\n";
		}
		Engine.Step();
		return troopBar.EndDrag(new Vector2(x, y)) ? "" : "can't place " + unitName + " at (" + x + ", " + y + ")\n";
	}

	static string Click(string name)
	{
		GameObject target = FindClickable(name);
		if (target == null)
		{
			return "nothing to click named " + name + "\n";
		}
		target.SendMessage("OnClick");
		return "";
	}

	/// The first active object of that name (or path ending a/b) whose collider is enabled.
	public static GameObject FindClickable(string name)
	{
		foreach (GameObject root in Engine.rootObjects)
		{
			foreach (Collider collider in root.GetComponentsInChildren<Collider>(false))
			{
				if (collider.enabled && PathEndsWith(collider.transform, name))
				{
					return collider.gameObject;
				}
			}
		}
		return null;
	}

	static bool PathEndsWith(Transform t, string path)
	{
		string[] parts = path.Split('/');
		for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
		{
			if (t == null || t.name != parts[i])
			{
				return false;
			}
		}
		return true;
	}

	/// The text view: the active scenario, its state and units, then every visible label's text and sprite's name, indented by depth.
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		Scenario scenario = Scenario.activeScenario;
		if (scenario != null)
		{
			text.Append("Scenario ").Append(scenario.name).Append(": ").Append(scenario.state).Append('\n');
			foreach (RtsUnit unit in scenario.allUnits)
			{
				if (unit != null)
				{
					text.Append("  ").Append(unit.unitProperties.unitType).Append(' ').Append(unit.unitTeam).Append(" tile ").Append(unit.tileCoordinates).Append(" hp ").Append(Math.Ceiling(unit.hitPoints)).Append('\n');
				}
			}
		}
		foreach (GameObject root in Engine.rootObjects)
		{
			ShowTree(root.transform, 0, text);
		}
		return text.ToString();
	}

	// siblings that show the same are shown once, with the count of the others
	static void AppendRepeats(StringBuilder text, int repeats, int depth)
	{
		if (repeats > 0)
		{
			text.Append(new string(' ', depth * 2)).Append("(").Append(repeats).Append(" more the same)\n");
		}
	}

	static void ShowTree(Transform t, int depth, StringBuilder text)
	{
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		foreach (UIWidget widget in t.GetComponents<UIWidget>())
		{
			string shown = widget is UILabel ? "\"" + ((UILabel)widget).text + "\"" : widget is UISprite ? "[" + ((UISprite)widget).spriteName + "]" : null;
			if (widget.enabled && shown != null)
			{
				text.Append(new string(' ', depth * 2)).Append(t.name).Append(": ").Append(shown).Append('\n');
			}
		}
		string previous = null;
		int repeats = 0;
		foreach (Transform child in t)
		{
			StringBuilder childText = new StringBuilder();
			ShowTree(child, depth + 1, childText);
			string shown = childText.ToString();
			// a sibling that shows one widget is compared by what it shows, not by its name
			string key = shown.IndexOf('\n') == shown.Length - 1 ? shown.Substring(shown.IndexOf(": ") + 1) : shown;
			if (shown.Length > 0 && key == previous)
			{
				repeats++;
				continue;
			}
			AppendRepeats(text, repeats, depth + 1);
			text.Append(shown);
			previous = key;
			repeats = 0;
		}
		AppendRepeats(text, repeats, depth + 1);
	}
}
