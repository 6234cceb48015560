using UnityEngine;

// A unit that a scenario starts with, and its tile.
[System.Serializable]
public class ScenarioUnit
{
	public RtsUnit unit;
	public Vector2 tile;
}
