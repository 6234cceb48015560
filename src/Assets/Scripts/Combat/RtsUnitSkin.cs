using UnityEngine;

// What a unit looks like; an upgraded unit looks its level.
public class RtsUnitSkin : MonoBehaviour
{
	public RtsUnit unit;

	// the upgrade may complete once its generator has run
	public bool AttemptUpgradeCompletion()
	{
		return unit.isUpgrading && unit.upgradeComponent.generator.generatorEvent.elapsedCount >= 1;
	}

	// no art here: the skin has nothing to change
	public void UpdateUpgradeSkins()
	{
	}
}
