/*
 * A combat unit in a scenario. Its stats are base properties plus the mods' current values; each
 * frame while the scenario simulates, a living unit heals, picks a target, and either attacks it
 * in range or walks toward it. Damage down to zero hides it and either drops the computer's loot
 * or costs the player the troop. Update does nothing until Initialize has set the scenario, and
 * OnUpgradeComplete raises the upgraded stat once an upgrade finishes.
 */
using UnityEngine;

public class RtsUnit : MonoBehaviour
{
	public RtsUnitProperties unitProperties;
	public RtsUnitPropertiesMod unitPropertiesMod;
	public RtsProjectile projectile;
	public RtsProjectileMod projectileMod;
	public Resource sourceResource;
	public Craft computerCraftOnDeath;
	public RtsUnitSkin currentSkin;
	public UnitUpgradeComponent upgradeComponent;

	[HideInInspector]
	public int unitId;
	[HideInInspector]
	public UnitTeam unitTeam;
	[HideInInspector]
	public Scenario scenario;
	[HideInInspector]
	public float hitPoints;
	[HideInInspector]
	public UnitState State;
	[HideInInspector]
	public bool isUpgrading;

	private Vector2 _tileCoordinates;
	/// <summary>
	/// Counts up to attackPrepTime and is set negative after an attack or a step, so the recovery
	/// time passes first; with prep 1 and recovery 0.5, attacks come 1.5 seconds apart.
	/// </summary>
	private float _attackTimer;

	// a tile is 36 of the land's units
	public Vector2 tileCoordinates
	{
		get { return _tileCoordinates; }
		set
		{
			_tileCoordinates = value;
			// Tile (2, 3) sits at local position (72, 108).
			transform.localPosition = new Vector3(value.x * 36, value.y * 36, 0);
		}
	}

	public bool isAlive
	{
		// A unit marked Dead counts as dead even with hit points left.
		get { return hitPoints > 0 && State != UnitState.Dead; }
	}

	public float maxHitPoints
	{
		get { return unitProperties.baseHp + (float)unitPropertiesMod.baseHp.currentValue; }
	}

	float armor
	{
		get { return unitProperties.baseArmor + (float)unitPropertiesMod.baseArmor.currentValue; }
	}

	float range
	{
		get { return projectile.baseRange + (float)projectileMod.baseRange.currentValue; }
	}

	public void Initialize(Scenario s)
	{
		scenario = s;
		DoFullRepair();
	}

	public void DoFullRepair()
	{
		hitPoints = maxHitPoints;
	}

	// inside the land (and the tutorial's allowed tiles), on no other unit's tile
	public bool IsOverValidPosition()
	{
		Vector4 land = scenario.expansionDimensions;
		// x and y are the land's lower bounds and z and w its upper ones, times 4 for tiles; with
		// land.x 1, tile x 3 is outside and 4 is inside.
		if (_tileCoordinates.x < land.x * 4 || _tileCoordinates.x > land.z * 4 || _tileCoordinates.y < land.y * 4 || _tileCoordinates.y > land.w * 4)
		{
			return false;
		}
		TutorialAntiPlacementArea tutorialArea = scenario.GetComponent<TutorialAntiPlacementArea>();
		if (tutorialArea != null && !tutorialArea.IsAllowed(_tileCoordinates))
		{
			return false;
		}
		foreach (RtsUnit other in scenario.allUnits)
		{
			// A tile closer than one to a living unit is taken; dead units don't block.
			if (other != this && other.isAlive && DistanceTo(other) < 1)
			{
				return false;
			}
		}
		return true;
	}

	float DistanceTo(RtsUnit other)
	{
		float dx = other._tileCoordinates.x - _tileCoordinates.x;
		float dy = other._tileCoordinates.y - _tileCoordinates.y;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	void Update()
	{
		// Placement-test units never heal or fight.
		if (scenario == null || !scenario.isSimulating || !isAlive || State == UnitState.PlacementTest)
		{
			return;
		}

		hitPoints = Mathf.Min(maxHitPoints, hitPoints + unitProperties.baseHealRate * Time.deltaTime);
		if (projectile == null)
		{
			return;
		}

		RtsUnit target = FindTarget();
		if (target == null)
		{
			return;
		}

		float distance = DistanceTo(target);
		if (distance <= range)
		{
			_attackTimer += Time.deltaTime;
			if (_attackTimer >= unitProperties.attackPrepTime)
			{
				target.TakeDamage(projectile.baseDamage + (float)projectileMod.baseDamage.currentValue);
				_attackTimer = -unitProperties.attackRecoveryTime;
			}
		}
		else if (unitProperties.movementSpeed > 0)
		{
			// The step stops at the edge of range: speed 2, deltaTime 0.5, distance 5 and range 4
			// give a step of 1, ending at distance 4.
			float step = Mathf.Min(unitProperties.movementSpeed * Time.deltaTime, distance - range);
			Vector2 to = target._tileCoordinates;
			tileCoordinates = new Vector2(_tileCoordinates.x + (to.x - _tileCoordinates.x) / distance * step, _tileCoordinates.y + (to.y - _tileCoordinates.y) / distance * step);
			// A step also restarts the wait, so an attack comes movementRecoveryTime plus
			// attackPrepTime after the last move.
			_attackTimer = -unitProperties.movementRecoveryTime;
		}
	}

	// the rally point's unit first, else the nearest enemy; units that can't move only shoot what is in range
	RtsUnit FindTarget()
	{
		if (unitTeam == UnitTeam.Player && scenario.rallyTarget != null && (unitProperties.movementSpeed > 0 || DistanceTo(scenario.rallyTarget) <= range))
		{
			return scenario.rallyTarget;
		}

		RtsUnit nearest = null;
		foreach (RtsUnit other in scenario.allUnits)
		{
			// On equal distance the unit earlier in allUnits stays the target.
			if (other.unitTeam != unitTeam && other.isAlive && (nearest == null || DistanceTo(other) < DistanceTo(nearest)))
			{
				nearest = other;
			}
		}
		if (nearest != null && unitProperties.movementSpeed <= 0 && DistanceTo(nearest) > range)
		{
			return null;
		}
		return nearest;
	}

	void TakeDamage(float damage)
	{
		// Armor can't bring damage below 1: damage 5 against armor 8 still takes 1.
		hitPoints -= Mathf.Max(1, damage - armor);
		if (hitPoints > 0)
		{
			return;
		}

		hitPoints = 0;
		State = UnitState.Dead;
		Rendering.Hide(transform);
		if (unitTeam == UnitTeam.Computer && computerCraftOnDeath != null)
		{
			foreach (ResourceBundle output in computerCraftOnDeath.outputs)
			{
				ResourceBundle drop = new ResourceBundle();
				drop.resource = output.resource;
				// The amount varies by up to variance either way and is rounded: 100 with variance
				// 0.1 gives 90 to 110.
				drop.constant = System.Math.Round(output.currentValue * (1 + Random.Range(-output.variance, output.variance)));
				scenario.itemDropper.DropResourceBundle(this, drop, transform.position);
			}
		}
		else if (unitTeam == UnitTeam.Player && scenario.playerIsAttacking)
		{
			// the troop is lost
			sourceResource.placedCount -= 1;
			// Both the placed and the owned count drop by one.
			sourceResource.availableCount -= 1;
		}
	}

	void OnClick()
	{
		// During the tutorial's attack-back step the click goes to the tutorial state only.
		if (!TutorialManager.HasCompletedTutorial && TutorialManager.instance.CurrentStateEquals(TutorialState.Step4_AttackBack))
		{
			TutorialManager.instance.GetCurrentState<Step4_AttackBackState>().OnUnitClicked(this);
		}
		else if (scenario.isSimulating && unitTeam == UnitTeam.Computer && isAlive)
		{
			// A living computer unit clicked during simulation becomes a rally point.
			scenario.AddRallyPoint(unitId);
		}
		else if (!scenario.playerIsAttacking && unitProperties.isStructure)
		{
			// select it and show its upgrades
			scenario.selectedUnit = this;
			UpgradeDisplayManager upgradeDisplayManager = scenario.currentCommonUI.upgradeDisplayManager;
			Rendering.Show(upgradeDisplayManager.transform);
			upgradeDisplayManager.UpdateDisplay();
		}
	}

	// the running upgrade's level is reached: its stat grows by the upgrade's linearIncrease
	public void OnUpgradeComplete()
	{
		UnitUpgrade upgrade = upgradeComponent.unitUpgrade;
		isUpgrading = false;
		// The level rises first, whatever the type; a type with no case below changes only the
		// level.
		upgrade.upgradeLevel.availableCount += 1;
		switch (upgrade.upgradeType)
		{
			case UpgradeType.FoodProduction:
				upgradeComponent.ApplyFoodProduction(upgrade);
				break;
			case UpgradeType.StorageCapacity:
				// Storage raises the gold, wood and metal caps together.
				foreach (string capacity in new string[] { "GoldCap", "WoodCap", "MetalCap" })
				{
					PrefabReference.GetReference<ResourceUnitUpgrade>("Resource/" + capacity).constant += upgrade.linearIncrease;
				}
				break;
			case UpgradeType.HitPoints:
				unitProperties.baseHp += upgrade.linearIncrease;
				// A hit-point upgrade also heals the unit to its new maximum.
				DoFullRepair();
				break;
			case UpgradeType.Armor:
				unitProperties.baseArmor += upgrade.linearIncrease;
				break;
			case UpgradeType.AttackDamage:
				projectile.baseDamage += upgrade.linearIncrease;
				break;
			case UpgradeType.AttackRange:
				projectile.baseRange += upgrade.linearIncrease;
				break;
		}
	}

	public void DoDestroy()
	{
		if (scenario != null)
		{
			// Leaving allUnits takes it out of targeting, placement checks and the shown unit
			// list.
			scenario.allUnits.Remove(this);
		}
		Prefab.Destroy(gameObject);
	}
}
