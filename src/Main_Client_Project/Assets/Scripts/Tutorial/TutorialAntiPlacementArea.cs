using UnityEngine;

// Only the allowed tiles take troops during the tutorial; the indicator dims all others.
public class TutorialAntiPlacementArea : AntiPlacementIndicator
{
	public Vector2[] allowedPlacementAreas = new Vector2[0];

	public bool rescanScenario
	{
		get { return scenarioNeedsScan; }
		set { scenarioNeedsScan = value; }
	}

	public bool IsAllowed(Vector2 tile)
	{
		foreach (Vector2 allowed in allowedPlacementAreas)
		{
			if (Mathf.RoundToInt(tile.x) == Mathf.RoundToInt(allowed.x) && Mathf.RoundToInt(tile.y) == Mathf.RoundToInt(allowed.y))
			{
				return true;
			}
		}
		return false;
	}
}
