/*
 * Initialize fills the labels from the structure's current upgrade level. It locks the row by
 * turning off its collider when the level resource is below the requirement. A click asks the
 * upgrade component to start the upgrade. On failure the manager's error queue names the upgrade
 * resource; on success the manager redraws.
 */
using UnityEngine;

// An upgrade of the selected structure: its next level, cost and time; clicking it starts it.
public class UpgradeDisplay : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel costLabel;
	public UILabel lockLabel;

	[HideInInspector]
	public UpgradeDisplayManager upgradeDisplayManager;
	[HideInInspector]
	public UnitUpgrade unitUpgrade;

	public void Initialize()
	{
		int level = upgradeDisplayManager.unit.upgradeComponent.GetCurrentUpgradeLevel(unitUpgrade.upgradeType);
		nameLabel.text = unitUpgrade.upgradeType.ToString();
		// The next level is shown: at current level 2 the label reads "Level 3", and cost and time
		// both use GetValue(2).
		levelLabel.text = "Level " + (level + 1);
		costLabel.text = unitUpgrade.upgradeResource.getDisplayValue(unitUpgrade.upgradeCost.GetValue(level)) + " " + unitUpgrade.upgradeResource.resourceName
			+ ", " + unitUpgrade.upgradeTime.GetValue(level) + "s";

		double requiredLevel = unitUpgrade.levelRequirement.GetValue(level);
		bool isLocked = unitUpgrade.levelResource != null && unitUpgrade.levelResource.availableCount < requiredLevel;
		lockLabel.text = isLocked ? "Requires " + unitUpgrade.levelResource.resourceName + " " + requiredLevel : string.Empty;
		collider.enabled = !isLocked;
	}

	void OnClick()
	{
		if (!upgradeDisplayManager.unit.upgradeComponent.StartUpgrade(unitUpgrade))
		{
			upgradeDisplayManager.errorQueue.AddString("Not enough " + unitUpgrade.upgradeResource.resourceName + "!");
			return;
		}
		upgradeDisplayManager.UpdateDisplay();
	}
}
