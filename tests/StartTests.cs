/*
 * Checks game start-up against the test server. After a few frames, the config must have been
 * loaded into unit and craft prefabs, upgrades, constants, locale, the level curve and the in-app
 * purchase list. Other tests cover a server that does not answer, a config missing a section, the
 * API manager's request counters, and UI that depends on config text or on development mode.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartLoadsEveryConfigSectionFromTheServer()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3");
			Assert.Contains("Config loaded", game.log.ToString());

			RtsUnit footman = PrefabReference.GetReference<RtsUnit>("RtsUnit/Footman");
			Assert.Equal(60f, footman.unitProperties.baseHp);
			Assert.Equal(10f, footman.projectile.baseDamage);
			Craft footmanCraft = PrefabReference.GetReference<Craft>("Crafts/Units/Footman");
			Assert.Equal("Gold", footmanCraft.inputs[0].resource.resourceName);
			Assert.Equal(25, footmanCraft.inputs[0].currentValue);
			Assert.Equal(20, footmanCraft.craftDuration.currentValue);
			Assert.Equal("Level", footmanCraft.unlockRequirements[0].resource.resourceName);
			// The footman's death craft gives Xp and then Gold, in that order. ResourceNames turns
			// the bundles into names so they can be compared.
			Assert.Equal(new[] { "Xp", "Gold" }, ResourceNames(footman.computerCraftOnDeath.outputs));
			// The Army list holds exactly one craft, the footman craft fetched above.
			Assert.Equal(new[] { footmanCraft }, PrefabReference.GetReference<CraftList>("Crafts/Lists/Army").crafts);
			Assert.Equal(new[] { footman }, PrefabReference.GetReference<UnitList>("UnitLists/OffensiveUnits").unitList);

			Craft damageUpgrade = PrefabReference.GetReference<Craft>("Crafts/Upgrades/FootmanDamage");
			Assert.Equal(50, damageUpgrade.inputs[0].currentValue);
			// The damage upgrade from config sets linearConst to 2 on the footman's projectile
			// modifier.
			Assert.Equal(2, footman.projectileMod.baseDamage.linearConst);
			UnitUpgrade farmUpgrade = PrefabReference.GetReference<RtsUnit>("RtsUnit/Farm").unitProperties.upgrades[0];
			Assert.Equal(5f, farmUpgrade.linearIncrease);
			Assert.Equal("Wood", farmUpgrade.upgradeResource.resourceName);

			Assert.Equal(15, GameConstants.instance.serverPingTime);
			Assert.Equal("Drag your footmen onto the glowing tiles.", Locale.GetString("tutorialPlaceTroops"));
			// The level_curve section sets CalcNextLevelXp to 30.
			Assert.Equal(30, PrefabReference.GetReference<ResourceComplex>("Resource/CalcNextLevelXp").availableCount);
			IAPItemInfo[] iaps = PrefabReference.GetReference<IAPItemInfoList>("Crafts/Lists/IAPs").iaps;
			Assert.Equal("rubies_small", iaps[0].sku);
			Assert.Equal(50, iaps[0].outputAmount);
		}
	}

	/// <summary>
	/// Names keep the order of the bundles, and an empty array gives an empty result.
	/// </summary>
	static string[] ResourceNames(ResourceBundle[] bundles)
	{
		List<string> names = new List<string>();
		foreach (ResourceBundle bundle in bundles)
		{
			names.Add(bundle.resource.resourceName);
		}
		return names.ToArray();
	}

	[Fact]
	public void ConfigTheServerCantGiveIsReportedAndTheGameDoesNotGoOn()
	{
		using (TestGame game = new TestGame())
		{
			// Starting a server at this address and stopping it at once leaves the config request
			// unanswered, and the log reports this as a Timeout.
			GameServer.Server.Start("http://127.0.0.1:8765/").Stop();
			game.Run("frames 3");
			Assert.Contains("Unable to load the config from the server: Timeout", game.log.ToString());
			// Without a config, "Config loaded" is never logged.
			Assert.DoesNotContain("Config loaded", game.log.ToString());
		}
	}

	[Fact]
	public void ConfigWithoutARequiredSectionIsRefused()
	{
		using (TestGame game = new TestGame())
		{
			// Each pass removes one section from a fresh copy, so every load is missing exactly
			// one required section.
			foreach (string section in new[] { "combat", "upgrades", "constants", "locale", "level_curve", "iap" })
			{
				Dictionary<string, object> config = (Dictionary<string, object>)JsonHelper.Deserialize(TestGame.ServerConfig());
				config.Remove(section);
				Assert.False(GameConfigFactory.LoadConfigJson(JsonHelper.Serialize(config)));
				Assert.Contains("does not contain " + section, game.log.ToString());
			}
			// Text that is not JSON is refused, and so is JSON whose top level is an array.
			Assert.False(GameConfigFactory.LoadConfigJson("not json"));
			Assert.False(GameConfigFactory.LoadConfigJson("[1, 2]"));
		}
	}

	[Fact]
	public void ApiManagerCountsPendingRequestsAndTimeSinceTheLastReply()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 1");
			// After one frame the start request is pending. After the next frame its reply has
			// arrived.
			Assert.Equal(1, ApiManager.NumPendingRequests);
			game.Run("frames 1");
			Assert.Equal(0, ApiManager.NumPendingRequests);
			game.Run("wait 2");
			// The time since the last reply follows the 2-second wait and is compared to three
			// decimal places.
			Assert.Equal(2, ApiManager.TimeSinceLastServerReply, 3);
		}
	}

	[Fact]
	public void LocalizedLabelShowsTheConfigsText()
	{
		using (TestGame game = new TestGame())
		{
			// The map button opens a panel whose title comes from the config's locale text.
			Assert.Contains("Title: \"Map\"", game.Run("frames 3\nclick MapButton\nframes 2\nshow"));
		}
	}

	[Fact]
	public void DevModeIndicatorShowsOnlyInDevelopmentMode()
	{
		using (TestGame game = new TestGame())
		{
			Assert.Contains("DevModeIndicator: \"Development Mode\"", game.Run("frames 1\nshow"));
		}
		using (TestGame game = new TestGame())
		{
			// Development mode is switched off after the TestGame constructor turned it on, but
			// before the first frame. The indicator object is then absent, not merely blank.
			App.developmentMode = false;
			Assert.DoesNotContain("Development Mode", game.Run("frames 1\nshow"));
			Assert.True(Object.FindObjectOfType<DevModeIndicator>() == null);
		}
	}
}
