/*
 * Overwrites in-memory game assets with values from a JSON configuration. These include unit
 * prefabs, crafts, upgrade data, resource definitions, constants, locale strings, the XP curve and
 * the in-app purchase list. LoadConfigJson parses the text once and passes the same root
 * dictionary to six section loaders in a fixed order, stopping at the first one that returns
 * false. Each loader fetches shared assets through PrefabReference by path and mutates them in
 * place, often replacing whole arrays, so the last load decides the result.
 * ResetStartingResourceValues is a separate entry point that clears resource counters, and the
 * static Verbose flag turns on trace logging across the loaders.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds only static members, so every loader works on the shared assets returned by
/// PrefabReference and on the static Verbose flag, with no per-instance state.
/// </summary>
public class GameConfigFactory
{
	/// <summary>
	/// When true, several loaders print each unit, upgrade, locale entry or constant they apply and
	/// note manual progressions; it changes logging only, never the values written.
	/// </summary>
	public static bool Verbose = false;
    /**
     * LoadConfigJson
     * 
     * This function parses a generic json object to a dictionary,
     * runs through the available configuration loading scripts, and
     * overwrites hardcoded values with the values from the file.
     * 
     */
    public static bool LoadConfigJson(string json)
    {
        // The loaders cast JSON objects to Dictionary<string, object>, arrays to List<object> and
        // numbers to double, so the parser's output must use exactly those types for the casts
        // below to succeed.
        object responseObject = JsonHelper.Deserialize(json);

        // Null and non-dictionary results are both rejected before any asset is touched, so a file
        // that fails here changes nothing.
        if (responseObject == null)
        {
            Debug.LogError("Attempt to load invalid config file, not valid JSON");
            return false;
        }
        else if (!(responseObject is Dictionary<string, object>))
        {
            Debug.LogError("Attempt to load invalid config file, not parsed as a dictionary");
            return false;
        }

        Dictionary<string, object> data = (Dictionary<string, object>)responseObject;

        // Sections load in a fixed order and each loader writes into assets immediately, so a
        // false return part way leaves earlier sections applied. For example, with no "locale"
        // key, combat, upgrades and constants are already overwritten while the level curve and
        // IAPs keep their old values.
        if (!LoadCombatConfigFromDictionary(data))
        {
            return false;
        }

        // The combat and upgrade loaders return false only when their top-level key is absent;
        // problems inside single entries are logged and skipped, and the load carries on.
        if (!LoadUpgradeConfigFromDictionary(data))
        {
            return false;
        }

        if (!LoadGameConstants(data))
        {
            return false;
        }

        if (!LoadLocale(data))
        {
            return false;
        }

        if(!LoadLevelCurve(data))
        {
            return false;
        }

        // LoadIAPs runs last and is the only loader here that also returns false for a bad entry
        // inside its section, not just for a missing key.
        if(!LoadIAPs(data))
        {
            return false;
        }

        // True means all six sections were present; individual skipped entries are reported only
        // through the log, not through this value.
        return true;
    }

    /// <summary>
    /// Walks every unit entry under "combat", copying stats, costs, drops and list membership onto
    /// the unit's RtsUnit prefab, its Craft and shared food resources. Entries with no prefab or
    /// with a missing required property are skipped with a warning. The four craft and unit lists
    /// are rebuilt from scratch, so any unit absent from the section, skipped, or dev-only outside
    /// development mode drops out of them.
    /// </summary>
    public static bool LoadCombatConfigFromDictionary(Dictionary<string, object> dict)
    {
        if (!dict.ContainsKey("combat"))
        {
            Debug.LogError("Invalid config file loaded from server, does not contain combat unit info");
            return false;
        }

        // Each value under "combat" is keyed by unit id, which is also the suffix of the prefab
        // paths looked up below. A section or entry that is not a JSON object makes the cast throw
        // instead of returning false.
        Dictionary<string, object> combat = (Dictionary<string, object>)dict["combat"];

        // Verify all the required properties are available
        string[] requiredProperties = new string[]
        {
            "structuresList",
            "armyList",
            "offensiveList",
            "defensiveList",
            "devOnly",
            "baseHp",
            "baseHealRate",
            "baseArmor",
            "baseMovementSpeed",
            "attackPrepTime",
            "attackRecoveryTime",
            "movementRecoveryTime",
            "attackDamage",
            "minRange",
            "baseRange",
            "aoeRange",
            "aoeVsFriendlies",
            "aoeVsHostiles",
            "aoeMaxTargets",
            "initialQuantity",
            "foodCost",
            "timeCost",
            "timeCostIncrease",
            "generatorRate",
            "deliveryCap",
            "baseFood",
            "baseStorageCapacity",
            "goldCost",
            "goldCostIncrease",
            "woodCost",
            "woodCostIncrease",
            "metalCost",
            "metalCostIncrease",
            "xpDrop",
            "xpDropVariance",
            "metalDrop",
            "metalDropLevelIncrease",
            "metalDropVariance",
            "goldDrop",
            "goldDropLevelIncrease",
            "goldDropVariance",
            "woodDrop",
            "woodDropLevelIncrease",
            "woodDropVariance",
            "projectileSpeed",
            "drop0",
            "dropQty0",
        };

        // These shared assets are fetched once and then updated per unit. They are not
        // null-checked, so every path must resolve before the loop starts.
        ResourceComplex foodConsumed = PrefabReference.GetReference<ResourceComplex>("Resource/FoodConsumed");
        ResourceComplex foodActive = PrefabReference.GetReference<ResourceComplex>("Resource/FoodActive");
        ResourceComplex foodProduced = PrefabReference.GetReference<ResourceComplex>("Resource/FoodProduced");
        CraftList craftListArmy = PrefabReference.GetReference<CraftList>("Crafts/Lists/Army");
        CraftList craftListStructures = PrefabReference.GetReference<CraftList>("Crafts/Lists/Structures");
        UnitList defensiveUnitList = PrefabReference.GetReference<UnitList>("UnitLists/DefensiveUnits");
		UnitList offensiveUnitList = PrefabReference.GetReference<UnitList>("UnitLists/OffensiveUnits");

        // Membership is collected into fresh lists and assigned only after the loop, replacing the
        // previous contents rather than adding to them.
        var armyCrafts = new List<Craft>();
        var structureCrafts = new List<Craft>();
        var defensiveUnits = new List<RtsUnit>();
		var offensiveUnits = new List<RtsUnit>();
       
        foreach (KeyValuePair<string, object> entry in combat)
        {
            string unitId = entry.Key;
            Dictionary<string, object> unitConfig = (Dictionary<string, object>)entry.Value;

            bool complete = true;

            // Every missing property is logged, not just the first, so one pass reports all gaps
            // for a unit. Optional keys such as timeCostProgression, levelUnlock and the
            // CostIncreasePerUpgrade values are not in this list.
            foreach (string property in requiredProperties)
            {
                if (!unitConfig.ContainsKey(property))
                {
                    Debug.LogWarning("Unable to parse unit config for " + unitId + ", missing property: " + property);
                    complete = false;
                }
            }

            // A missing prefab blocks the whole unit, because every later write goes through it.
            RtsUnit prefab = PrefabReference.GetReference<RtsUnit>("RtsUnit/" + unitId);
            if (prefab == null)
            {
                Debug.LogWarning("Unable to find prefab for unit: " + unitId + ", so can't update unit config!");
                complete = false;
            }

            // A missing Craft disables only the crafting block further down; the unit's stats,
            // food values and death drops are still applied.
            Craft craft = PrefabReference.GetReference<Craft>("Crafts/Units/" + unitId);
            if (craft == null)
            {
                Debug.LogWarning("Unable to find Crafts/Units prefab reference for: " + unitId + ", so can't update crafting values from config");
            }

            if (complete)
            {
                if (Verbose)
                {
                    Debug.Log("Loading unit combat properties for " + unitId + " -- " + JsonHelper.Serialize(unitConfig));
                }

                // Flags are numbers compared to exactly 1.0, so 0, 2 or 0.5 all read as false.
                // devOnly gates only list membership: a dev-only unit outside development mode is
                // left out of the four lists, yet its stats below are still written.
                bool devOnly = (double)unitConfig["devOnly"] == 1.0;
                if (!devOnly || App.developmentMode)
                {
                    bool inArmyCraftList = (double)unitConfig["armyList"] == 1.0;
                    bool inStructuresCraftList = (double)unitConfig["structuresList"] == 1.0;
                    bool inUnitDefenseList = (double)unitConfig["defensiveList"] == 1.0;
					bool inUnitOffenseList = (double)unitConfig["offensiveList"] == 1.0;

                    // A unit can appear in several lists at once. Crafts are added only when the
                    // Craft exists, while the unit lists need only the prefab.
                    if (inArmyCraftList && craft != null)
                    {
                        armyCrafts.Add(craft);
                    }
                    if (inStructuresCraftList && craft != null)
                    {
                        structureCrafts.Add(craft);
                    }
                    if (inUnitDefenseList)
                    {
                        defensiveUnits.Add(prefab);
                    }
					if (inUnitOffenseList)
					{
						offensiveUnits.Add(prefab);
					}
                }

                // Values are unboxed as double and narrowed to float. initialQuantity is the
                // exception and stays double, since it goes straight into initialAmount.constant.
                prefab.unitProperties.baseHp = (float)(double)unitConfig["baseHp"];
                prefab.unitProperties.baseHealRate = (float)(double)unitConfig["baseHealRate"];
                prefab.unitProperties.baseArmor = (float)(double)unitConfig["baseArmor"];
                prefab.unitProperties.movementSpeed = (float)(double)unitConfig["baseMovementSpeed"];
                prefab.unitProperties.attackPrepTime = (float)(double)unitConfig["attackPrepTime"];
                prefab.unitProperties.attackRecoveryTime = (float)(double)unitConfig["attackRecoveryTime"];
                prefab.unitProperties.movementRecoveryTime = (float)(double)unitConfig["movementRecoveryTime"];
                prefab.sourceResource.initialAmount.constant = (double)unitConfig["initialQuantity"];
                prefab.unitProperties.generatorRate = (float)(double)unitConfig["generatorRate"];
                prefab.unitProperties.generatorDeliveryCap = (float)(double)unitConfig["deliveryCap"];
                prefab.unitProperties.goldDropLevelIncrease = (float)(double)unitConfig["goldDropLevelIncrease"];
                prefab.unitProperties.woodDropLevelIncrease = (float)(double)unitConfig["woodDropLevelIncrease"];
                prefab.unitProperties.metalDropLevelIncrease = (float)(double)unitConfig["metalDropLevelIncrease"];
                prefab.unitProperties.baseStorageCapacity = (float)(double)unitConfig["baseStorageCapacity"];
                
                // Projectile fields are written only for units that have a projectile, even though
                // their keys are required for every unit.
                if(prefab.projectile != null)
                {
                    prefab.projectile.baseDamage = (float)(double)unitConfig["attackDamage"];
                    prefab.projectile.baseRange = (float)(double)unitConfig["baseRange"];
                    prefab.projectile.minRange = (float)(double)unitConfig["minRange"];
                    prefab.projectile.aoeRange = (float)(double)unitConfig["aoeRange"];
                    prefab.projectile.aoeVsFriendlies = (float)(double)unitConfig["aoeVsFriendlies"];
                    prefab.projectile.aoeVsHostiles = (float)(double)unitConfig["aoeVsHostiles"];
                    // The cast truncates rather than rounds, so 3.9 becomes 3 targets.
                    prefab.projectile.aoeMaxTargets = (int)(double)unitConfig["aoeMaxTargets"];
                    prefab.projectile.movementSpeed = (float)(double)unitConfig["projectileSpeed"];
                }
                
				// Each food asset holds additive bundles tied to unit resources. Every bundle
				// whose linearVar name matches this unit's source resource gets the per-unit
				// value: foodConsumed and foodActive take foodCost, foodProduced takes baseFood. A
				// unit with no matching bundle changes nothing here.
				for (int i = 0; i < foodConsumed.resourcesAdditive.Length; i++)
				{
					ResourceBundleBase entity = foodConsumed.resourcesAdditive[i];
					if (entity.linearVar.resourceName == prefab.sourceResource.resourceName)
					{
						entity.linearConst = (double)unitConfig["foodCost"];
					}
				}

				for (int i = 0; i < foodActive.resourcesAdditive.Length; i++)
				{
					ResourceBundleBase entity = foodActive.resourcesAdditive[i];
					if (entity.linearVar.resourceName == prefab.sourceResource.resourceName)
					{
						entity.linearConst = (double)unitConfig["foodCost"];
					}
				}

				for (int i = 0; i < foodProduced.resourcesAdditive.Length; i++)
				{
					ResourceBundleBase entity = foodProduced.resourcesAdditive[i];
					if (entity.linearVar.resourceName == prefab.sourceResource.resourceName)
					{
						entity.linearConst = (double)unitConfig["baseFood"];
					}
				}

                // Crafting values follow: duration, optional manual build-time progression, unlock
                // requirement, resource inputs and food requirement.
                if (craft != null)
                {
                    // set crafting cost properties from the config file
                    craft.craftDuration.constant = (double)unitConfig["timeCost"];
                    craft.craftDuration.linearConst = (double)unitConfig["timeCostIncrease"];
                    
                    // check the config for manual progression here
                    if (prefab.unitProperties.isStructure && unitConfig.ContainsKey("timeCostProgression"))
                    {
                        if (Verbose)
                        {
                            Debug.Log("Setting manual progression for unit build time: " + unitId);
                        }
                        // Only structures read timeCostProgression. For other units, or when the
                        // key is absent, the craft keeps whatever manualProgression it already
                        // had. When present, the list replaces the old array in full, so [30, 60,
                        // 120] becomes a three-element float array.
                        List<object> prog = (List<object>)unitConfig["timeCostProgression"];
                        craft.craftDuration.manualProgression = new float[prog.Count];
                        for (int it = 0; it < prog.Count; it++)
                        {
                            craft.craftDuration.manualProgression[it] = (float)(double)prog[it];
                        }
                    }

                    // set level unlock requirement from config file
                    if (unitConfig.ContainsKey("levelUnlock"))
                    {
                        // levelUnlock must carry unlockResource, const and increase, while
                        // progression is optional. These are not in the required list, so a
                        // missing one makes the dictionary lookup throw KeyNotFoundException.
                        Dictionary<string, object> levelUnlock = (Dictionary<string, object>)unitConfig["levelUnlock"];
                        string unlockResourceName = (string)levelUnlock["unlockResource"];

                        ResourceBundle targetResourceBundle = null;

                        // search for an existing resource bundle to set the values on
                        foreach (ResourceBundle resBundle in craft.unlockRequirements)
                        {
                            // Existing bundles are matched by display name: "CastleLevel" maps to
                            // "Castle Level", and every other unlock resource name is matched
                            // against "Level". The loop does not stop at a hit, so the last
                            // matching bundle wins.
                            string textName = "Level";
                            if(unlockResourceName == "CastleLevel")
                            {
                                textName = "Castle Level";
                            }
                            if (resBundle.resource != null && resBundle.resource.resourceName == textName)
                            {
                                targetResourceBundle = resBundle;
                            }
                        }

                        // if we didn't find an existing resource bundle, create it and assign it to the array
                        if (targetResourceBundle == null)
                        {
                            // set up the inputs array
                            var unlockRequirements = new List<ResourceBundle>(craft.unlockRequirements);

                            // set up the first input
                            targetResourceBundle = new ResourceBundle();
                            // When nothing matches, a new bundle is appended that counts the total
                            // owned of the unit's own source resource. The array is rebuilt
                            // through a list because C# arrays cannot grow in place.
                            targetResourceBundle.linearCount = ResourceCount.TotalOwned;
                            targetResourceBundle.linearVar = prefab.sourceResource;
                            targetResourceBundle.resource = PrefabReference.GetReference<ResourceBase>("Resource/" + unlockResourceName);
                            unlockRequirements.Add(targetResourceBundle);
                            
                            // done building the array, so save it on the craft
                            craft.unlockRequirements = unlockRequirements.ToArray();
                        }

                        // The resource is set again on both paths, so a matched bundle ends up
                        // pointing at the resource named in the config, which can differ from the
                        // display name it was found by.
                        targetResourceBundle.resource = PrefabReference.GetReference<ResourceBase>("Resource/" + unlockResourceName);
                        targetResourceBundle.constant = (double)levelUnlock["const"];
                        targetResourceBundle.linearConst = (double)levelUnlock["increase"];

                        // check the config for manual progression here
                        if (levelUnlock.ContainsKey("progression"))
                        {                            
                            List<object> prog = (List<object>)levelUnlock["progression"];
                            targetResourceBundle.manualProgression = new float[prog.Count];
                            for (int it = 0; it < prog.Count; it++)
                            {
                                targetResourceBundle.manualProgression[it] = (float)(double)prog[it];
                            }
                        }
                        else
                        {
                            // Without progression the array is cleared to empty, so a manual
                            // progression from an earlier load does not survive a reload.
                            targetResourceBundle.manualProgression = new float[0];
                        }
                    }
                    // end level requirement

                    string[] costRequirements = new string[] { "Gold", "Wood", "Metal" };
                    // Inputs are rebuilt from nothing on each load. A resource gets a bundle only
                    // when |cost| + |costIncrease| exceeds 0.1: gold 0 with increase 0 adds
                    // nothing, while wood 0 with increase 5 adds a bundle whose constant is 0.
                    List<ResourceBundle> inputs = new List<ResourceBundle>();
                    foreach (string requirement in costRequirements)
                    {
                        string lowerCase = requirement.ToLower();
                        double cost = (double)unitConfig[lowerCase + "Cost"];
                        double costIncrease = (double)unitConfig[lowerCase + "CostIncrease"];

                        double upgradeCount = 0.0;
                        // The optional <resource>CostIncreasePerUpgrade key changes which count
                        // the cost scales with; when absent it stays 0 and the default path is
                        // taken.
                        if (unitConfig.ContainsKey(lowerCase + "CostIncreasePerUpgrade"))
                        {
                            upgradeCount = (double)unitConfig[lowerCase + "CostIncreasePerUpgrade"];
                        }

                        if (Math.Abs(cost) + Math.Abs(costIncrease) > 0.1f)
                        {
                            ResourceBundle resBundle = new ResourceBundle();
                            resBundle.constant = cost;

                            // With a per-upgrade value above 0.1, the bundle scales by that value
                            // with the available count of "<unitId>UpgradeCount", and costIncrease
                            // is ignored. Otherwise it scales by costIncrease with the total owned
                            // of the craft's first output. For a unit Tower, gold 100 with
                            // goldCostIncreasePerUpgrade 25 gives constant 100 and linearConst 25
                            // on TowerUpgradeCount.
                            if (upgradeCount > 0.1f)
                            {
                                resBundle.linearCount = ResourceCount.Available;
                                resBundle.linearVar = PrefabReference.GetReference<ResourceBase>("Resource/" + unitId + "UpgradeCount");
                                resBundle.linearConst = upgradeCount;
                            }
                            else
                            {
                                resBundle.linearCount = ResourceCount.TotalOwned;
                                // This branch reads craft.outputs[0], so the craft must have at
                                // least one output.
                                resBundle.linearVar = craft.outputs[0].resource;
                                resBundle.linearConst = costIncrease;
                            }

                            resBundle.resource = PrefabReference.GetReference<ResourceBase>("Resource/" + requirement);
                            inputs.Add(resBundle);
                        }
                    }

                    // Assigning the new array drops every input the craft had before, including
                    // resources other than gold, wood and metal.
                    craft.inputs = inputs.ToArray();

                    // update food resource

                    for (int i = 0; i < craft.requirements.Length; i++)
                    {
                        ResourceBundle entity = craft.requirements[i];
                        // Only requirement bundles whose resource name is "Food" take foodCost;
                        // other requirements keep their values. Each bundle's resource is
                        // dereferenced directly, so none may be null.
                        if (entity.resource.resourceName == "Food")
                        {
                            entity.constant = (double)unitConfig["foodCost"];
                        }
                    }

                }

                // Death drops are rebuilt whenever the prefab has a computerCraftOnDeath craft,
                // whether or not the unit's own Craft was found.
                Craft deathCraft = prefab.computerCraftOnDeath;
                if (deathCraft != null)
                {
                    double xpDrop = (double)unitConfig["xpDrop"];
                    double xpDropVariance = (double)unitConfig["xpDropVariance"];
                    double goldDrop = (double)unitConfig["goldDrop"];
                    double goldDropVariance = (double)unitConfig["goldDropVariance"];
                    double woodDrop = (double)unitConfig["woodDrop"];
                    double woodDropVariance = (double)unitConfig["woodDropVariance"];
                    double metalDrop = (double)unitConfig["metalDrop"];
                    double metalDropVariance = (double)unitConfig["metalDropVariance"];

                    // drop0 is read even when dropQty0 is zero, so it must still be a JSON string
                    // or the cast throws.
                    string resourceToDrop0 = (string)unitConfig["drop0"];
                    double countToDrop0 = (double)unitConfig["dropQty0"];
                    
                    List<ResourceBundle> outputs = new List<ResourceBundle>();

                    // Each drop is added only when it exceeds 0.001, so a value of 0 omits it, and
                    // its variance is narrowed to float. The outputs array is replaced in full, so
                    // a config with every drop at 0 leaves the death craft with no outputs.
                    if (xpDrop > 0.001)
                    {
                        ResourceBundle resBundle = new ResourceBundle();
                        resBundle.constant = xpDrop;
                        resBundle.variance = (float)xpDropVariance;
                        resBundle.resource = PrefabReference.GetReference<Resource>("Resource/Xp");
                        outputs.Add(resBundle);
                    }

                    if (goldDrop > 0.001)
                    {
                        ResourceBundle resBundle = new ResourceBundle();
                        resBundle.constant = goldDrop;
                        resBundle.variance = (float)goldDropVariance;
                        resBundle.resource = PrefabReference.GetReference<Resource>("Resource/Gold");
                        outputs.Add(resBundle);
                    }

					if (woodDrop > 0.001)
					{
						ResourceBundle resBundle = new ResourceBundle();
						resBundle.constant = woodDrop;
						resBundle.variance = (float)woodDropVariance;
						resBundle.resource = PrefabReference.GetReference<Resource>("Resource/Wood");
						outputs.Add(resBundle);
					}
					
					if (metalDrop > 0.001)
					{
						ResourceBundle resBundle = new ResourceBundle();
						resBundle.constant = metalDrop;
						resBundle.variance = (float)metalDropVariance;
						resBundle.resource = PrefabReference.GetReference<Resource>("Resource/Metal");
						outputs.Add(resBundle);
					}

					if (countToDrop0 > 0.001)
					{
						ResourceBundle resBundle = new ResourceBundle();
						resBundle.constant = countToDrop0;
						resBundle.variance = 0f; // throw miscellaneous drops completely in
						// drop0 can name any resource by path suffix, unlike the fixed Xp, Gold,
						// Wood and Metal drops above.
						resBundle.resource = PrefabReference.GetReference<Resource>("Resource/" + resourceToDrop0);
						outputs.Add(resBundle);
					}

					deathCraft.outputs = outputs.ToArray();
                }                
            }
        }

        // Assigning here, after the loop, means a unit removed from the config also leaves these
        // lists. Their order follows the enumeration order of the combat dictionary.
        craftListArmy.crafts = armyCrafts.ToArray();
        craftListStructures.crafts = structureCrafts.ToArray();
        defensiveUnitList.unitList = defensiveUnits.ToArray();
		offensiveUnitList.unitList = offensiveUnits.ToArray();

        return true;
    }

    /// <summary>
    /// Applies each entry under "upgrades" to the unit it names. Structures are upgraded through
    /// UnitUpgrade components, found on unitProperties.upgrades by UpgradeType. Other units are
    /// upgraded through dedicated crafts and modifier values on unitPropertiesMod and
    /// projectileMod. Entries missing keys, naming an unknown unit, or using an unsupported
    /// statType are logged and skipped, and the method still returns true.
    /// </summary>
    public static bool LoadUpgradeConfigFromDictionary(Dictionary<string, object> dict)
    {
        if (!dict.ContainsKey("upgrades"))
        {
            Debug.LogError("Invalid config file loaded from server, does not contain upgrades info");
            return false;
        }

        // Entry keys appear only in log messages; the target unit comes from the "unit" field, so
        // several entries can aim at one unit with different statTypes.
        Dictionary<string, object> upgrades = (Dictionary<string, object>)dict["upgrades"];

        // Verify all the required properties are available
        string[] requiredProperties = new string[]
        {
            "unit",
            "statType",
            "statValue",
            "timeCost",
            "timeCostIncrease",
            "goldCost",
            "goldCostIncrease",
            "woodCost",
            "woodCostIncrease",
            "metalCost",
            "metalCostIncrease",
        };

        foreach (KeyValuePair<string, object> entry in upgrades)
        {
            string upgradeId = entry.Key;
            Dictionary<string, object> upgradeConfig = (Dictionary<string, object>)entry.Value;

            bool complete = true;

            foreach (string property in requiredProperties)
            {
                // Missing keys are logged as errors here, versus warnings in the combat loader,
                // and the entry is skipped once all of its gaps are listed.
                if (!upgradeConfig.ContainsKey(property))
                {
                    Debug.LogError("Unable to parse upgrade config for " + upgradeId + ", missing property: " + property);
                    complete = false;
                }
            }

            if (!complete)
            {
                continue;
            }

            // ToString accepts any JSON type for these two fields, so a numeric value would be
            // used in its text form as the id or stat name.
            string unitId = upgradeConfig["unit"].ToString();
            string statType = upgradeConfig["statType"].ToString();

            // look up the unit attribute in the upgrades
            RtsUnit prefab = PrefabReference.GetReference<RtsUnit>("RtsUnit/" + unitId);
            if (prefab == null)
            {
                Debug.LogWarning("Unable to find prefab for upgrade: " + upgradeId + ", unit: " + unitId + " -- can't change upgrade config!");
                complete = false;
            }

            if (complete)
            {
                if (Verbose)
                {
                    Debug.Log("Loading upgrade properties for " + upgradeId + " -- " + JsonHelper.Serialize(upgradeConfig));
                }

                // Structures and other units use different upgrade models, chosen by the
                // isStructure flag on the prefab.
                if (prefab.unitProperties.isStructure)
                {
                    // find the unit in the unit upgrades
                    UpgradeType type = UpgradeType.Undefined;
                    // Config names map onto UpgradeType values, and several are renamed on the
                    // way: "Health" becomes HitPoints, "Damage" AttackDamage, "Range" AttackRange
                    // and "DeliveryCap" GeneratorDeliveryCap.
                    switch (statType)
                    {
                        case "Health":
                            type = UpgradeType.HitPoints;
                            break;
                        case "Armor":
                            type = UpgradeType.Armor;
                            break;
                        case "Damage":
                            type = UpgradeType.AttackDamage;
                            break;
                        case "ReloadSpeed":
                            type = UpgradeType.ReloadSpeed;
                            break;
                        case "Range":
                            type = UpgradeType.AttackRange;
                            break;
                        case "EnemyAoeDamage":
                            type = UpgradeType.EnemyAoeDamage;
                            break;
                        case "ProjectileSpeed":
                            type = UpgradeType.ProjectileSpeed;
                            break;
                        case "FoodProduction":
                            type = UpgradeType.FoodProduction;
                            break;
                        case "DeliveryCap":
                            type = UpgradeType.GeneratorDeliveryCap;
                            break;
                        case "ProductionPerHour":
                            type = UpgradeType.GeneratorProductionRate;
                            break;
                        case "Level":
                            type = UpgradeType.Level;
                            break;
                        case "StorageCapacity":
                            type = UpgradeType.StorageCapacity;
                            break;

                        default:
                            Debug.LogWarning("Unknown upgrade statType: " + statType);
                            // continue inside this switch moves straight to the next upgrade
                            // entry, skipping everything below for this one.
                            continue;
                    }

                    UnitUpgrade unitUpgrade = null;
                    // Without a break, the last upgrade with the matching type is used; if none
                    // exists, the entry only logs a warning.
                    foreach (UnitUpgrade upgrade in prefab.unitProperties.upgrades)
                    {
                        if (upgrade.upgradeType == type)
                        {
                            unitUpgrade = upgrade;
                        }
                    }

                    if (unitUpgrade != null)
                    {
                        // statValue becomes the per-level increase on the UnitUpgrade.
                        unitUpgrade.linearIncrease = (float)(double)upgradeConfig["statValue"];

                        // Only one cost resource is kept: the first of Gold, Wood, Metal whose
                        // cost exceeds 0.1 in absolute value. With gold 0, wood 50 and metal 20,
                        // the upgrade costs wood only. Unlike the combat loader, costIncrease
                        // alone does not qualify, and if no cost qualifies, the existing
                        // upgradeCost and upgradeResource are left as they were.
                        string[] costRequirements = new string[] { "Gold", "Wood", "Metal" };
                        foreach(string requirement in costRequirements)
                        {
                            string lowerCase = requirement.ToLower();
                            double cost = (double)upgradeConfig[lowerCase + "Cost"];
                            double costIncrease = (double)upgradeConfig[lowerCase + "CostIncrease"];

                            if (Mathf.Abs((float)cost) > 0.1f)
                            {
                                unitUpgrade.upgradeCost.constant = cost;
                                unitUpgrade.upgradeCost.linearConst = costIncrease;
                                unitUpgrade.upgradeResource = PrefabReference.GetReference<ResourceBase>("Resource/" + requirement);
                                break;
                            }
                        }

                        unitUpgrade.upgradeTime.constant = (double)upgradeConfig["timeCost"];
                        unitUpgrade.upgradeTime.linearConst = (double)upgradeConfig["timeCostIncrease"];
                        // manualValue is cleared first, so an entry without timeCostProgression
                        // drops any list from an earlier load.
                        unitUpgrade.upgradeTime.manualValue = null;
                        if (upgradeConfig.ContainsKey("timeCostProgression"))
                        {
                            if (Verbose)
                            {
                                Debug.Log("Setting manual progression for unit upgrade time: " + prefab.name + ":" + statType);
                            }                          
                            List<object> prog = (List<object>)upgradeConfig["timeCostProgression"];
                            unitUpgrade.upgradeTime.manualValue = new float[prog.Count];
                            for (int it = 0; it < prog.Count; it++)
                            {
                                unitUpgrade.upgradeTime.manualValue[it] = (float)(double)prog[it];
                            }
                        }

                        // levelUnlock is optional; when absent, the existing levelRequirement and
                        // levelResource are kept unchanged.
                        if (upgradeConfig.ContainsKey("levelUnlock"))
                        {
                            Dictionary<string, object> levelUnlock = (Dictionary<string, object>)upgradeConfig["levelUnlock"];
                            unitUpgrade.levelRequirement.constant = (double)levelUnlock["const"];
                            unitUpgrade.levelRequirement.linearConst = (double)levelUnlock["increase"];

                            string unlockType = (string)levelUnlock["unlockResource"];
                            
                            unitUpgrade.levelResource = PrefabReference.GetReference<ResourceBase>("Resource/" + unlockType);
                            
                            if (levelUnlock.ContainsKey("progression"))
                            {
                                List<object> prog = (List<object>)levelUnlock["progression"];
                                unitUpgrade.levelRequirement.manualValue = new float[prog.Count];
                                for (int it = 0; it < prog.Count; it++)
                                {
                                    unitUpgrade.levelRequirement.manualValue[it] = (float)(double)prog[it];
                                }
                            }
                            else
                            {
                                // Without progression, the requirement gets an empty array rather
                                // than keeping the old one.
                                unitUpgrade.levelRequirement.manualValue = new float[0];
                            }
                        }

                        SetPrefabDirty(unitUpgrade.gameObject);                        
                    }
                    else
                    {
                        Debug.LogWarning("Unable to find upgrade for unit: " + unitId + ", for upgrade: " + statType);
                    }
                    // The prefab and its unitProperties are passed to SetPrefabDirty even when no
                    // matching UnitUpgrade was found.
                    SetPrefabDirty(prefab);
                    SetPrefabDirty(prefab.unitProperties);

                }
                else
                {
                    Craft upgradeCraft = null;
                    ResourceBundleBase upgradeValue = null;
                    // Non-structures support only four stat types, each bound to a craft and a
                    // modifier bundle on unitPropertiesMod or projectileMod. Any other statType,
                    // such as Range, which structures do accept, is skipped with a warning.
                    switch (statType)
                    {
                        case "Health":
                            upgradeCraft = prefab.unitPropertiesMod.hpUpgradeCraft;
                            upgradeValue = prefab.unitPropertiesMod.baseHp;
                            break;
                        case "Armor":
                            upgradeCraft = prefab.unitPropertiesMod.armorUpgradeCraft;
                            upgradeValue = prefab.unitPropertiesMod.baseArmor;
                            break;
                        case "Damage":
                            upgradeCraft = prefab.projectileMod.damageUpgradeCraft;
                            upgradeValue = prefab.projectileMod.baseDamage;
                            break;
                        case "EnemyAoeDamage":
                            upgradeCraft = prefab.projectileMod.aoeVsHostilesUpgradeCraft;
                            upgradeValue = prefab.projectileMod.aoeVsHostiles;
                            break;
                        default:
                            Debug.LogWarning("Unknown upgrade statType: " + statType);
                            continue;
                    }

                    // The craft and the modifier are handled independently: a missing craft still
                    // lets statValue be written to the modifier, and the reverse.
                    if (upgradeCraft != null)
                    {
                        upgradeCraft.craftDuration.constant = (double)upgradeConfig["timeCost"];
                        upgradeCraft.craftDuration.linearConst = (double)upgradeConfig["timeCostIncrease"];

                        // set up the inputs array
                        string[] costRequirements = new string[] { "Gold", "Wood", "Metal" };
                        // Unlike the structure path, every resource whose |cost| exceeds 0.1
                        // becomes an input. Gold 100 with wood 50 gives two inputs, each scaling
                        // by its own costIncrease with the total owned of the craft's first
                        // output.
                        List<ResourceBundle> inputs = new List<ResourceBundle>();
                        foreach (string requirement in costRequirements)
                        {
                            string lowerCase = requirement.ToLower();
                            double cost = (double)upgradeConfig[lowerCase + "Cost"];
                            double costIncrease = (double)upgradeConfig[lowerCase + "CostIncrease"];

                            if (Mathf.Abs((float)cost) > 0.1f)
                            {
                                // set up the first input
                                ResourceBundle input = new ResourceBundle();
                                input.constant = cost;
                                input.linearConst = costIncrease;
                                input.linearCount = ResourceCount.TotalOwned;
                                input.linearVar = upgradeCraft.outputs[0].resource;
                                input.resource = PrefabReference.GetReference<ResourceBase>("Resource/" + requirement);
                                inputs.Add(input);
                            }
                        }
                        // done building the array, so save it on the craft
                        upgradeCraft.inputs = inputs.ToArray();

                        // set up the inputs array
                        List<ResourceBundle> requirements = new List<ResourceBundle>();

                        // set up the input
                        ResourceBundle requirement0 = new ResourceBundle();
                        // The single unlock requirement defaults to the "Level" resource. With
                        // levelUnlock present, its const, increase, progression and resource name
                        // come from the config; without it, the bundle keeps a new
                        // ResourceBundle's defaults for constant, linearConst and
                        // manualProgression.
                        string upgradeRequired = "Level";
                        if (upgradeConfig.ContainsKey("levelUnlock"))
                        {
                            Dictionary<string, object> levelUnlock = (Dictionary<string, object>)upgradeConfig["levelUnlock"];
                            string unlockResourceName = (string)levelUnlock["unlockResource"];
                            requirement0.constant = (double)levelUnlock["const"];
                            requirement0.linearConst = (double)levelUnlock["increase"];
                            upgradeRequired = unlockResourceName;

                            if (levelUnlock.ContainsKey("progression"))
                            {
                                List<object> prog = (List<object>)levelUnlock["progression"];
                                requirement0.manualProgression = new float[prog.Count];
                                for (int it = 0; it < prog.Count; it++)
                                {
                                    requirement0.manualProgression[it] = (float)(double)prog[it];
                                }
                            }
                            else
                            {
                                requirement0.manualProgression = new float[0];
                            }
                        }
                        
                        // The requirement scales with how many of the craft's first output are
                        // owned, which needs outputs[0] to exist.
                        requirement0.linearCount = ResourceCount.TotalOwned;
                        requirement0.linearVar = upgradeCraft.outputs[0].resource;
                        requirement0.resource = PrefabReference.GetReference<ResourceBase>("Resource/" + upgradeRequired);
                        // unlockRequirements becomes this one-element array, discarding any other
                        // requirements the craft had.
                        requirements.Add(requirement0);
                        
                        // done building the array, so save it on the craft
                        upgradeCraft.unlockRequirements = requirements.ToArray();

                        SetPrefabDirty(upgradeCraft);
                    }
                    else
                    {
                        Debug.LogWarning("Unable to find craft for upgrade: " + upgradeId + ", check projectileMod and unitPropertiesMod values");
                    }

                    if (upgradeValue != null)
                    {
                        // statValue goes to linearConst of the modifier bundle, leaving its other
                        // fields untouched.
                        upgradeValue.linearConst = (double)upgradeConfig["statValue"];
                        SetPrefabDirty(prefab);
                    }
                    else
                    {
                        Debug.LogWarning("No upgrade prefab value assigned for upgrade: " + upgradeId + ", check projectileMod and unitPropertiesMod values");
                    }
                }
            }
        }

        return true;
    }

    protected static void SetPrefabDirty(UnityEngine.Object prefab)
    {
    }

    /**
     * ResetStartingResourceValues
     * 
     * This function resets all the game state resource counts,
     * in preparation for marshalling new count values into place, 
     * followed by game state snapshot loading.
     */
    public static void ResetStartingResourceValues()
    {
        // reset queue timers
        CraftQueue forgeQueue = PrefabReference.GetReference<CraftQueue>("Crafts/Queues/Forge");
        // Clears the forge queue timer, then the resource counters. Nothing in LoadConfigJson
        // calls this method, so callers run it on their own before loading new counts.
        forgeQueue.currentTimeRemaining = 0;

        // reset basic resources
        string[] hardResources = new string[]
        {
            "Gold",
            "Wood",
            "Metal",
            "RubyFree",
            "Xp",
            "Level",
            "FootmanDamageUpgrade"
        };

        // These fixed resources are looked up without a null check, so each path must resolve, and
        // ResetAllCounts runs on every one of them.
        foreach (string resourceHard in hardResources)
        {
            Resource resource = PrefabReference.GetReference<Resource>("Resource/" + resourceHard);
            resource.ResetAllCounts();
        }

        

        // reset unit count resources
        UnitType[] unitTypes = (UnitType[])Enum.GetValues(typeof(UnitType));
        // Every UnitType name is tried as a resource path. Names with no matching resource are
        // skipped, and the Castle resource keeps its counts.
        foreach (UnitType unit in unitTypes)
        {            
            Resource resource = PrefabReference.GetReference<Resource>("Resource/" + unit.ToString());
            if (resource != null && unit != UnitType.Castle)
            {
                resource.ResetAllCounts();
            }   
        }
    }

    /// <summary>
    /// Replaces the whole locale string table with the "locale" section: each key becomes a
    /// LocaleString name and its value the text. Keys absent from the config disappear from the
    /// table.
    /// </summary>
    public static bool LoadLocale(Dictionary<string, object> dict)
    {
        if(!dict.ContainsKey("locale"))
        {
            Debug.LogError("Invalid config file loaded from server, does not contain locale info");
            return false;
        }
        Dictionary<string, object> locale = (Dictionary<string, object>)dict["locale"];

        LocaleData localeData = PrefabReference.GetReference<LocaleData>("LocaleData");
        var localeStrings = new List<LocaleString>();

        foreach(KeyValuePair<string, object> entry in locale)
        {
            LocaleString loc = new LocaleString();
            loc.name = entry.Key;
            // Values must be JSON strings; any other type makes this cast throw.
            loc.text = (string)entry.Value;

            if(Verbose)
            {
                Debug.Log("Loading locale: " + loc.name + " = " + loc.text);
            }

            localeStrings.Add(loc);
        }

        localeData.localeStrings = localeStrings.ToArray();
        SetPrefabDirty(localeData);

        // refresh the already built dictionary
        if (App.instance != null)
        {
            // A Locale component under the App instance may already hold a lookup built from the
            // old table, so it is rebuilt here. When there is no App instance or no such
            // component, only the asset is updated.
            Locale lcObj = App.instance.GetComponentInChildren<Locale>();
            if (lcObj != null)
            {
                lcObj.RebuildDictionary();
            }
        }

        return true;
    }

    /**
     * LoadLevelCurve
     * 
     * This function loads the level curve data from config
     */
    public static bool LoadLevelCurve(Dictionary<string, object> dict)
    {
        if (!dict.ContainsKey("level_curve"))
        {
            Debug.LogError("Invalid config file loaded from server, does not contain level_curve info");
            return false;
        }
        // level_curve must be a JSON array of numbers. It is converted to double[], then narrowed
        // to float[] for the first additive bundle of CalcNextLevelXp, replacing that bundle's
        // manual progression entirely.
        double[] levels = JsonHelper.ArrayFromList<double>((List<object>)dict["level_curve"]);

        ResourceComplex xpCurve = PrefabReference.GetReference<ResourceComplex>("Resource/CalcNextLevelXp");
        xpCurve.resourcesAdditive[0].manualProgression = JsonHelper.FloatArrayFromDoubleArray(levels);

        SetPrefabDirty(xpCurve);
        return true;
    }

    /**
     * LoadGameConstants
     * 
     * This function parses the constants dictionary from the config
     */
    public static bool LoadGameConstants(Dictionary<string, object> dict)
    {
        if (!dict.ContainsKey("constants"))
        {
            Debug.LogError("Invalid config file loaded from server, does not contain constants info");
            return false;
        }

        // Only recognised keys are applied. Any other key is ignored with no warning, and
        // recognised keys absent from the config keep their current values.
        Dictionary<string, object> consts = (Dictionary<string, object>)dict["constants"];
        GameConstants gameConsts = PrefabReference.GetReference<GameConstants>("GameConstants");

        foreach (KeyValuePair<string, object> entry in consts)
        {
            string constName = entry.Key;

            if(Verbose)
            {
                Debug.Log("Loading game constant: " + constName + " = " + entry.Value);
            }

            // Most values land on the GameConstants asset. armyQueueTimeWeight, the three capacity
            // keys and the four initial amounts write to separate resource assets instead.
            switch(constName)
            {
                case "stolenPctGold":
                    gameConsts.stolenPctGold = (double)entry.Value;
                    break;

                case "stolenPctWood":
                     gameConsts.stolenPctWood = (double)entry.Value;
                    break;

                case "stolenPctMetal":
                     gameConsts.stolenPctMetal = (double)entry.Value;
                    break;

                case "maxPercentOfStolenGold":
                    gameConsts.maxPercentOfStolenGold = (double)entry.Value;
                    break;

                case "maxPercentOfStolenWood":
                    gameConsts.maxPercentOfStolenWood = (double)entry.Value;
                    break;

                case "storedGoldStealPercent":
                    // The stored-resource steal percentages are narrowed to float, while the other
                    // steal values stay double.
                    gameConsts.storedGoldStealPercent = (float)((double)entry.Value);
                    break;

                case "storedWoodStealPercent":
                    gameConsts.storedWoodStealPercent = (float)((double)entry.Value);
                    break;

                case "storedMetalStealPercent":
                    gameConsts.storedMetalStealPercent = (float)((double)entry.Value);
                    break;

                case "maxPercentOfStolenMetal":
                    gameConsts.maxPercentOfStolenMetal = (double)entry.Value;
                    break;

                case "initialExpansionLeft":
                    gameConsts.initialExpansionLeft = (float)((double)entry.Value);
                    break;

                case "initialExpansionRight":
                    gameConsts.initialExpansionRight = (float)((double)entry.Value);
                    break;

                case "initialExpansionTop":
                    gameConsts.initialExpansionTop = (float)((double)entry.Value);
                    break;

                case "initialExpansionBottom":
                    gameConsts.initialExpansionBottom = (float)((double)entry.Value);
                    break;

                case "useMobileAppTrackingAndroid":
                    // The value is printed and parsed as an integer, so 1 gives true and 0 false.
                    // A fractional value such as 0.5 prints with a decimal point, and int.Parse
                    // then throws.
                    gameConsts.useMobileAppTrackingAndroid = int.Parse(entry.Value.ToString()) > 0;
                    break;
                
                case "armyQueueTimeWeight":
                    ResourceComplex queueWeight = PrefabReference.GetReference<ResourceComplex>("Resource/ArmyQueueTimeWeight");
                    // Only the first additive bundle of the queue weight resource is changed.
                    queueWeight.resourcesAdditive[0].constant = (float)((double)entry.Value);
                    SetPrefabDirty(queueWeight);
                    break;

                case "serverPingTime":
                    // Mathf.RoundToInt rounds to the nearest whole number, so 29.7 becomes 30.
                    gameConsts.serverPingTime = Mathf.RoundToInt((float)((double)entry.Value));
                    break;

                case "iosUpgradeUrl":
                    gameConsts.iosUpgradeUrl = entry.Value.ToString();
                    break;

                case "androidUpgradeUrl":
                    gameConsts.androidUpgradeUrl = entry.Value.ToString();
                    break;

                case "initialGoldCapacity":
                    // Locals in these case blocks share the switch's single scope, which is why
                    // each one has its own distinct name.
                    ResourceUnitUpgrade goldCapResource = PrefabReference.GetReference<ResourceUnitUpgrade>("Resource/GoldCap");
                    goldCapResource.constant = (double)entry.Value;
                    break;

                case "initialWoodCapacity":
                    ResourceUnitUpgrade woodCapResource = PrefabReference.GetReference<ResourceUnitUpgrade>("Resource/WoodCap");
                    woodCapResource.constant = (double)entry.Value;
                    break;

                case "initialMetalCapacity":
                    ResourceUnitUpgrade metalCapResource = PrefabReference.GetReference<ResourceUnitUpgrade>("Resource/MetalCap");
                    metalCapResource.constant = (double)entry.Value;
                    break;

                case "initialGold":
                    Resource goldResource = PrefabReference.GetReference<Resource>("Resource/Gold");
                    goldResource.initialAmount.constant = (double)entry.Value;
                    break;

                case "initialWood":
                    Resource woodResource = PrefabReference.GetReference<Resource>("Resource/Wood");
                    woodResource.initialAmount.constant = (double)entry.Value;
                    break;

                case "initialMetal":
                    Resource metalResource = PrefabReference.GetReference<Resource>("Resource/Metal");
                    metalResource.initialAmount.constant = (double)entry.Value;
                    break;

                case "initialRubies":
                    Resource initialRubyResource = PrefabReference.GetReference<Resource>("Resource/RubyFree");
                    initialRubyResource.initialAmount.constant = (double)entry.Value;
                    break;

                case "changeNameRubyCost":
                    gameConsts.changeNameRubyCost = Mathf.RoundToInt((float)((double)entry.Value));
                    break;

                case "reviewDisplayRubyCount":
                    gameConsts.reviewDisplayRubyCount = Mathf.RoundToInt((float)((double)entry.Value));
                    break;

                case "reviewRewardRubyCount":
                    gameConsts.reviewRewardRubyCount = Mathf.RoundToInt((float)((double)entry.Value));
                    break;

                case "iosReviewUrl":
                    gameConsts.iosReviewUrl = entry.Value.ToString();
                    break;

                case "androidReviewUrl":
                    gameConsts.androidReviewUrl = entry.Value.ToString();
                    break;

                case "reviewMinDelayAfterMaybe":
                    gameConsts.reviewMinDelayAfterMaybe = Mathf.RoundToInt((float)((double)entry.Value));
                    break;
            }
        }
        SetPrefabDirty(gameConsts);

        return true;
    }

    /**
     * LoadIAPs
     * 
     * This function adds IAP information to the IAPs object
     */
    public static bool LoadIAPs(Dictionary<string, object> dict)
    {
        // Builds the in-app purchase list for the current platform only. The "iap" section is
        // keyed by lower-case platform name, and each key holds an array of item objects.
        if(!dict.ContainsKey("iap"))
        {
            Debug.LogError("Invalid config file loaded from server, does not contain iap info");
            return false;
        }

        Dictionary<string, object> allPlatformSkus = new Dictionary<string, object>();
        // A non-object "iap" value is tolerated and treated as empty, which leaves the IAP list
        // with no items.
        if(dict["iap"] is Dictionary<string, object>)
        {
            allPlatformSkus = (Dictionary<string, object>)dict["iap"];
        }

        // Verify all the required properties are available
        string[] requiredProperties = new string[]
        {
            "sku",
            "title",
            "reward",
            "price",
        };
      
        IAPItemInfoList iapList = PrefabReference.GetReference<IAPItemInfoList>("Crafts/Lists/IAPs");
        
        // App.instance is dereferenced here, so it must exist. The platform name is lower-cased
        // before lookup, so a platform named "Android" reads the key "android".
        string currentPlatformKey = App.instance.Platform.ToLower();
        var itemInfos = new List<IAPItemInfo>();
       
        // When the platform has no entry, the list is still replaced, with an empty array.
        if(allPlatformSkus.ContainsKey(currentPlatformKey))
        {
            var platformSkus = (List<object>)allPlatformSkus[currentPlatformKey];
            foreach(object platformSkuObj in platformSkus)
            {
                Dictionary<string, object> itemInfo = (Dictionary<string, object>)platformSkuObj;
                foreach(string property in requiredProperties)
                {
                    // One item missing a required key aborts the load with false before the list
                    // is assigned, so the IAP list keeps its previous contents.
                    if (!itemInfo.ContainsKey(property))
                    {
                        Debug.LogError("Unable to parse IAP config, missing property: " + property);
                        return false;
                    }
                }

                IAPItemInfo newItemInfo = new IAPItemInfo();
                newItemInfo.sku = itemInfo["sku"].ToString();
                // Every item grants the RubyPurchased resource and uses the same ruby icon; only
                // sku, title, reward and price vary between items.
                newItemInfo.outputResource = PrefabReference.GetReference<Resource>("Resource/RubyPurchased");
                // reward is parsed from its text form and rounded, so 99.6 grants 100.
                newItemInfo.outputAmount = Mathf.RoundToInt(float.Parse(itemInfo["reward"].ToString()));
                newItemInfo.title = itemInfo["title"].ToString();
                newItemInfo.icon = PrefabReference.GetReference<UISprite>("Interface/Icons/IAPs/Ruby");
                // price is kept as text for display and is never parsed as a number.
                newItemInfo.displayPrice = itemInfo["price"].ToString();
                
                itemInfos.Add(newItemInfo);
            }
        }
        
        iapList.iaps = itemInfos.ToArray();

        SetPrefabDirty(iapList);

        return true;
    }
}
