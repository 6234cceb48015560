/*
 * Checks resource counts and how the server config is applied to prefabs fetched by path through
 * PrefabReference. The config tests take the server's config.json, change one entry, and pass the
 * result back through GameConfigFactory.LoadConfigJson. They then check the log and the prefabs
 * that entry affects.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ResourceTests
{
	[Fact]
	public void CountsStartAtTheirInitialAmountsSurviveARestartAndReset()
	{
		using (TestGame game = new TestGame())
		{
			// Three frames let the game start and load its config before any counts are read.
			game.Run("frames 3");
			Resource gold = PrefabReference.GetReference<Resource>("Resource/Gold");
			Assert.Equal(500, gold.availableCount);
			Assert.Equal(0, gold.placedCount);
			Assert.Equal(5, PrefabReference.GetReference<Resource>("Resource/Footman").availableCount);

			// A value with many decimal places checks that the saved count keeps full double
			// precision across a restart.
			gold.availableCount = 1234.5678901234;
			gold.placedCount = 2;
			gold.craftingCount = 3;
			game.Restart();
			game.Run("frames 3");
			Assert.Equal(1234.5678901234, gold.availableCount);
			Assert.Equal(2, gold.placedCount);
			Assert.Equal(3, gold.craftingCount);

			// ResetAllCounts returns to the initial amounts, 500 available and 0 placed and
			// crafting, not to the values that were saved.
			gold.ResetAllCounts();
			Assert.Equal(500, gold.availableCount);
			Assert.Equal(0, gold.placedCount);
			Assert.Equal(0, gold.craftingCount);
		}
	}

	[Fact]
	public void UnitWhoseConfigLacksAPropertyIsLeftAsItWas()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3");
			Dictionary<string, object> config = (Dictionary<string, object>)JsonHelper.Deserialize(TestGame.ServerConfig());
			Dictionary<string, object> combat = (Dictionary<string, object>)config["combat"];
			((Dictionary<string, object>)combat["Footman"]).Remove("baseHp");
			((Dictionary<string, object>)combat["Footman"])["baseArmor"] = 9.0;
			((Dictionary<string, object>)combat["Castle"])["baseArmor"] = 9.0;

			// The load still reports success even though the Footman entry is rejected.
			Assert.True(GameConfigFactory.LoadConfigJson(JsonHelper.Serialize(config)));
			Assert.Contains("Unable to parse unit config for Footman, missing property: baseHp", game.log.ToString());
			// A missing baseHp rejects the whole Footman entry, so its armor stays at 0 while
			// Castle takes the new 9.
			Assert.Equal(0f, PrefabReference.GetReference<RtsUnit>("RtsUnit/Footman").unitProperties.baseArmor);
			Assert.Equal(9f, PrefabReference.GetReference<RtsUnit>("RtsUnit/Castle").unitProperties.baseArmor);
			// With Footman rejected, the Army list is left empty. StartTests shows this list
			// normally holds only the Footman craft.
			Assert.Empty(PrefabReference.GetReference<CraftList>("Crafts/Lists/Army").crafts);
		}
	}

	[Fact]
	public void UpgradeOfAnUnknownStatTypeIsSkipped()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3");
			Dictionary<string, object> config = (Dictionary<string, object>)JsonHelper.Deserialize(TestGame.ServerConfig());
			Dictionary<string, object> upgrades = (Dictionary<string, object>)config["upgrades"];
			((Dictionary<string, object>)upgrades["farmFoodProduction"])["statType"] = "Charisma";
			((Dictionary<string, object>)upgrades["farmFoodProduction"])["statValue"] = 99.0;
			((Dictionary<string, object>)upgrades["footmanDamage"])["statValue"] = 4.0;

			Assert.True(GameConfigFactory.LoadConfigJson(JsonHelper.Serialize(config)));
			Assert.Contains("Unknown upgrade statType: Charisma", game.log.ToString());
			// The upgrade with an unknown statType keeps 5, the value that StartTests shows config
			// normally gives, rather than taking 99.
			Assert.Equal(5f, PrefabReference.GetReference<RtsUnit>("RtsUnit/Farm").unitProperties.upgrades[0].linearIncrease);
			// The other upgrades still load: footman damage takes the new statValue of 4.
			Assert.Equal(4, PrefabReference.GetReference<RtsUnit>("RtsUnit/Footman").projectileMod.baseDamage.linearConst);
		}
	}
}
