using UnityEngine;

public class UnitUpgrade : MonoBehaviour
{
	public UpgradeType upgradeType;
	public float linearIncrease;

	public ResourceBase upgradeResource;
	public UpgradeCurve upgradeCost = new UpgradeCurve();
	public UpgradeCurve upgradeTime = new UpgradeCurve();

	public ResourceBase levelResource;
	public UpgradeCurve levelRequirement = new UpgradeCurve();

	// the levels this upgrade has reached, kept in the saved game
	public Resource upgradeLevel;

	public string GetWhileUpgradingMessageForLevel(int level)
	{
		return "Upgrading " + upgradeType + " to level " + level;
	}
}
