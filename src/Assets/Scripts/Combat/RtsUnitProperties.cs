/*
 * Tuning for a unit: its type and whether it is a structure, its combat and movement stats, its
 * resource generation and storage, its drop increases per level, and the upgrades it offers.
 */
using UnityEngine;

public class RtsUnitProperties : MonoBehaviour
{
	public UnitType unitType;
	public bool isStructure;

	public float baseHp;
	public float baseHealRate;
	public float baseArmor;
	public float movementSpeed;
	public float attackPrepTime;
	public float attackRecoveryTime;
	public float movementRecoveryTime;

	public float generatorRate;
	public float generatorDeliveryCap;
	public float baseStorageCapacity;

	public float goldDropLevelIncrease;
	public float woodDropLevelIncrease;
	public float metalDropLevelIncrease;

	public UnitUpgrade[] upgrades = new UnitUpgrade[0];
}
