/*
 * Holds the HP and armor upgrade crafts and the bundles that give base HP and armor.
 */
using UnityEngine;

public class RtsUnitPropertiesMod : MonoBehaviour
{
	public Craft hpUpgradeCraft;
	public Craft armorUpgradeCraft;

	public ResourceBundleBase baseHp = new ResourceBundleBase();
	public ResourceBundleBase baseArmor = new ResourceBundleBase();
}
