using UnityEngine;

// What a unit looks like; an upgraded unit looks its level.
public class RtsUnitSkin : MonoBehaviour
{
	public RtsUnit unit;

	[HideInInspector]
	public int skinLevel;

	// the upgrade may complete once its generator has run
	public bool AttemptUpgradeCompletion()
	{
		return unit.isUpgrading && unit.upgradeComponent.generator.generatorEvent.elapsedCount >= 1;
	}

	public void UpdateUpgradeSkins()
	{
		skinLevel = 0;
		foreach (UnitUpgrade upgrade in unit.unitProperties.upgrades)
		{
			skinLevel += unit.upgradeComponent.GetCurrentUpgradeLevel(upgrade.upgradeType);
		}
	}
}
