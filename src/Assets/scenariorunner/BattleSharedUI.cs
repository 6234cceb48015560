/*
 * Holds the UI objects that a scenario's screens share, and shows or hides the bottom button row
 * as one group, background first, through Rendering. It also reads the player's level as the Level
 * resource's available count rounded to the nearest integer; BattleStartButton copies that into
 * playerLevelAtAttackStart when a battle starts.
 */
using UnityEngine;

// The UI that a scenario's screens share: the bottom buttons, the start button, the troop bar and the spoils.
public class BattleSharedUI : MonoBehaviour
{
	public GameObject armyButton;
	public GameObject buildingsButton;
	public GameObject optionsButton;
	public GameObject mapButton;
	public GameObject startButton;
	public GameObject lowerButtonBackground;
	public RtsUnitSourceManager unitSourceManager;
	public GameObject spoilsGameobject;
	public ResourceListDisplay spoilsDisplay;
	public UpgradeDisplayManager upgradeDisplayManager;

	/// <summary>
	/// Set once when the battle starts; the level can still rise afterwards when the battle ends.
	/// </summary>
	[HideInInspector]
	public int playerLevelAtAttackStart;

	public int currentPlayerLevel
	{
		// The resource is looked up on each read, so the value includes levels that
		// Scenario.Update adds.
		get { return Mathf.RoundToInt((float)PrefabReference.GetReference<Resource>("Resource/Level").availableCount); }
	}

	public void ShowBottomUIButtons()
	{
		Rendering.Show(lowerButtonBackground.transform);
		Rendering.Show(armyButton.transform);
		Rendering.Show(buildingsButton.transform);
		Rendering.Show(optionsButton.transform);
		Rendering.Show(mapButton.transform);
	}

	public void HideBottomUIButtons()
	{
		Rendering.Hide(lowerButtonBackground.transform);
		Rendering.Hide(armyButton.transform);
		Rendering.Hide(buildingsButton.transform);
		Rendering.Hide(optionsButton.transform);
		Rendering.Hide(mapButton.transform);
	}
}
