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
}
