using UnityEngine;

// A structure's upgrades: their levels, and the one running.
public class UnitUpgradeComponent : MonoBehaviour
{
	public RtsUnit unit;

	[HideInInspector]
	public UnitUpgrade unitUpgrade;
	[HideInInspector]
	public ResourceGenerator generator = new ResourceGenerator();

	void Start()
	{
		foreach (UnitUpgrade upgrade in unit.unitProperties.upgrades)
		{
			if (upgrade.upgradeType == UpgradeType.FoodProduction)
			{
				ApplyFoodProduction(upgrade);
			}
		}
	}

	// the upgrade completes once its time is up; while its unit's panel is open, the panel completes it and shows the new level
	void Update()
	{
		if (unit.scenario.selectedUnit != unit && unit.currentSkin.AttemptUpgradeCompletion())
		{
			unit.OnUpgradeComplete();
			unit.currentSkin.UpdateUpgradeSkins();
		}
	}

	// the food produced grows by linearIncrease for each level the upgrade has reached
	public void ApplyFoodProduction(UnitUpgrade upgrade)
	{
		foreach (ResourceBundleBase bundle in PrefabReference.GetReference<ResourceComplex>("Resource/FoodProduced").resourcesAdditive)
		{
			if (bundle.linearVar == upgrade.upgradeLevel)
			{
				bundle.linearConst = upgrade.linearIncrease;
			}
		}
	}

	public int GetCurrentUpgradeLevel(UpgradeType type)
	{
		foreach (UnitUpgrade upgrade in unit.unitProperties.upgrades)
		{
			if (upgrade.upgradeType == type)
			{
				return Mathf.RoundToInt((float)upgrade.upgradeLevel.availableCount);
			}
		}
		return 0;
	}

	// pays the next level's cost and runs the generator for its time; false when the cost can't be paid
	public bool StartUpgrade(UnitUpgrade upgrade)
	{
		int level = GetCurrentUpgradeLevel(upgrade.upgradeType);
		double cost = upgrade.upgradeCost.GetValue(level);
		if (upgrade.upgradeResource.availableCount < cost)
		{
			return false;
		}
		upgrade.upgradeResource.availableCount -= cost;
		unitUpgrade = upgrade;
		unit.isUpgrading = true;
		generator.Run(upgrade.upgradeTime.GetValue(level));
		return true;
	}
}
