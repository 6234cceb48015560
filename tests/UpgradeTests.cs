/*
 * Drives the farm's FoodProduction upgrade through the UI. The tests select the farm, pay for and
 * start an upgrade, speed it up, and reload the result after a restart. A second test covers an
 * upgrade that can't be paid for or is locked. The FoodProduced resource is read as the measure of
 * what each upgrade did.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests
{
	static double FoodProduced
	{
		get { return PrefabReference.GetReference<ResourceComplex>("Resource/FoodProduced").availableCount; }
	}

	[Fact]
	public void FarmUpgradePaysRunsAndRaisesFoodProductionKeptThroughARestart()
	{
		using (TestGame game = new TestGame())
		{
			// Clicking the farm selects it and lists its upgrade with level and cost. The army
			// button is hidden while a unit is selected.
			string shown = game.Run("frames 3\nclick Farm\nframes 1\nshow");
			Assert.Equal(UnitType.Farm, Scenario.activeScenario.selectedUnit.unitProperties.unitType);
			Assert.Contains("Name: \"FoodProduction\"\n            Level: \"Level 1\"\n            Cost: \"40 Wood, 60s\"", shown);
			Assert.DoesNotContain("ArmyButton", shown);
			// Food starts at 15, and each level adds the farm upgrade's linearIncrease of 5,
			// giving 20 and then 25.
			Assert.Equal(15, FoodProduced);

			shown = game.Run("click 0-UpgradeDisplay\nwait 10\nshow");
			// Wood is 40 lower after paying the cost; the test later sets wood to 300 itself.
			Assert.Equal(260, TestGame.Resource("Wood").availableCount);
			Assert.True(Scenario.activeScenario.selectedUnit.isUpgrading);
			// The message shows the time left on the 60-second upgrade after a 10-second wait.
			Assert.Contains("Message: \"Upgrading FoodProduction to level 1\"\n          TimeLeft: \"51s left\"", shown);

			shown = game.Run("click UpgradeSpeedup\nframes 2\nshow");
			// The speedup uses one, leaving 2, and finishes the upgrade at once.
			Assert.Equal(2, TestGame.Resource("Speedup").availableCount);
			Assert.Equal(20, FoodProduced);
			// Level 2 costs 60 Wood and 90 seconds, and it is locked until the player reaches
			// Level 2.
			Assert.Contains("Level: \"Level 2\"\n            Cost: \"60 Wood, 90s\"\n            Lock: \"Requires Level 2\"", shown);

			shown = game.Run("click UpgradeClose\nframes 1\nshow");
			Assert.Null(Scenario.activeScenario.selectedUnit);
			Assert.Contains("ArmyButton", shown);

			game.Restart();
			game.Run("frames 3");
			Assert.Equal(20, FoodProduced);
			// Setting Level to 2 unlocks the next upgrade.
			TestGame.Resource("Level").availableCount = 2;
			Assert.Contains("Level: \"Level 2\"", game.Run("click Farm\nframes 1\nshow"));

			// with its panel closed
			game.Run("click 0-UpgradeDisplay\nframes 1\nclick UpgradeClose\nwait 90");
			// The 90-second upgrade still completes with its panel closed, raising food to 25.
			Assert.Equal(25, FoodProduced);

			// a run started again while the last one still ticks takes its whole time, once
			ResourceGenerator generator = new ResourceGenerator();
			generator.Run(1);
			generator.Run(1);
			game.Run("wait 0.9");
			// Nothing has elapsed at 0.9 seconds, so the second Run did not fire early.
			Assert.Equal(0, generator.generatorEvent.elapsedCount);
			game.Run("wait 0.2");
			// At 1.1 seconds exactly one event has elapsed, not two.
			Assert.Equal(1, generator.generatorEvent.elapsedCount);
		}
	}

	[Fact]
	public void UpgradeThatCantBePaidOrIsLockedDoesNotStart()
	{
		using (TestGame game = new TestGame())
		{
			// 39 is one Wood short of the 40 the upgrade costs.
			TestGame.Resource("Wood").availableCount = 39;
			Assert.Contains("Message: \"Not enough Wood!\"", game.Run("frames 3\nclick Farm\nframes 1\nclick 0-UpgradeDisplay\nframes 1\nshow"));
			Assert.False(Scenario.activeScenario.selectedUnit.isUpgrading);

			TestGame.Resource("Wood").availableCount = 300;
			TestGame.Resource("Level").availableCount = 0;
			Assert.Contains("Lock: \"Requires Level 1\"", game.Run("click UpgradeClose\nclick Farm\nframes 1\nshow"));
			// While locked, the upgrade display cannot be clicked at all.
			Assert.Contains("nothing to click", game.Run("click 0-UpgradeDisplay"));
		}
	}
}
