/*
 * Settings that CreateScenario reads to build and load an enemy battle.
 */
using System;

public class ScenarioInitOptions
{
	public ScenarioType type;
	public string ownerId;
	public UIMovablePanel fromPanel;
	public bool showImmediately;
	public Action<Scenario> onScenarioLoaded;
}
