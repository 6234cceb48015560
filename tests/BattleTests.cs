using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// the five footmen a new save starts with, in the column x = -8 at y from -2 to 2
	/// </summary>
	const string DeployFive = "drag Footman -8 0\ndrag Footman -8 1\ndrag Footman -8 2\ndrag Footman -8 -1\ndrag Footman -8 -2";

	/// <summary>
	/// the first unit of the type in the active scenario, or null if there is none; with several of
	/// one type, the order of allUnits decides which one comes back
	/// </summary>
	static RtsUnit Unit(UnitType type)
	{
		foreach (RtsUnit unit in Scenario.activeScenario.allUnits)
		{
			if (unit.unitProperties.unitType == type)
			{
				return unit;
			}
		}
		return null;
	}

	[Fact]
	public void RandomBattleCostsGoldOnceLoadedAndOnlyAfterTheTutorial()
	{
		using (TestGame game = new TestGame())
		{
			// before the tutorial is finished the random battle button does nothing, so the player
			// base stays loaded
			TutorialManager.savedState = TutorialState.Step8_ViewMap;
			game.Run("frames 3\nclick MapButton\nframes 2\nclick RandomBattle\nframes 2");
			Assert.Equal("PlayerBase", Scenario.activeScenario.name);

			TutorialManager.savedState = TutorialState.TutorialFinished;
			// with 30 gold the message asks for 20 more, so a random battle costs 50, which
			// matches 500 going to 450 below
			TestGame.Resource("Gold").availableCount = 30;
			Assert.Contains("FadingText: \"Need 20 more gold\"", game.Run("click RandomBattle\nframes 1\nshow"));
			// the fading text is gone within 2 seconds
			Assert.DoesNotContain("FadingText", game.Run("wait 2\nshow"));

			TestGame.Resource("Gold").availableCount = 500;
			// gold is only taken once the enemy base has loaded: it is still 500 while loading and
			// 450 two frames later
			game.Run("click RandomBattle");
			Assert.Equal(ScenarioState.Loading, Scenario.activeScenario.state);
			Assert.False(UIDialogManager.instance.IsShowingDialog);
			Assert.Equal(500, TestGame.Resource("Gold").availableCount);
			Assert.Contains("Scenario EnemyBase: BattlePrep\n  Castle Computer tile (0, 0) hp 500", game.Run("frames 2\nshow"));
			Assert.Equal(450, TestGame.Resource("Gold").availableCount);
		}
	}

	[Fact]
	public void LoadingErrorTakesNoGold()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3\nclick MapButton\nframes 2");
			// with the server stopped the load fails and the gold is left untouched
			Host.server.Stop();
			game.Run("click RandomBattle\nframes 2");
			Assert.Equal(ScenarioState.LoadingError, Scenario.activeScenario.state);
			Assert.Equal(500, TestGame.Resource("Gold").availableCount);
		}
	}

	[Fact]
	public void BattleLoadButtonTurnsRedWhileItsBattleIsActedUponAndRefusesASecond()
	{
		using (TestGame game = new TestGame())
		{
			// a footman placed in u1's battle prep counts as acting on that battle, so the load
			// button refuses a second battle and the enemy stays the same
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2\ndrag Footman -8 0");
			Assert.Contains("Message: \"Another battle is in progress!\"", game.Run("click BattleLoadButton\nframes 1\nshow"));
			Assert.Equal("Mirel", Scenario.activeScenario.enemyUser.nickname);

			// back on the player base, the button loads its battle but stays white until a troop
			// is placed in it
			ScenarioFactory.LoadPlayerBase();
			game.Run("frames 1\nclick BattleLoadButton\nframes 2");
			UISprite background = Host.FindClickable("BattleLoadButton").GetComponent<UISprite>();
			Assert.Equal(ScenarioState.BattlePrep, Scenario.activeScenario.state);
			Assert.Equal(Color.white, background.color);

			game.Run("drag Footman -8 0\nframes 1");
			Assert.Equal(Color.red, background.color);

			// destroying the battle turns the button white again and returns the placed footmen
			Scenario.activeScenario.DoDestroy();
			game.Run("frames 2");
			Assert.Equal(Color.white, background.color);
			Assert.Equal(0, TestGame.Resource("Footman").placedCount);
		}
	}

	[Fact]
	public void DeployingPlacesTroopsOnlyOnFreeTilesOfTheLand()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2");
			Scenario scenario = Scenario.activeScenario;
			// isDraggingUnit holds only between BeginDrag and EndDrag
			Assert.True(RtsUnitSourceManager.instance.BeginDrag("Footman"));
			Assert.True(scenario.isDraggingUnit);
			Assert.True(RtsUnitSourceManager.instance.EndDrag(new Vector2(-8, 0)));
			Assert.False(scenario.isDraggingUnit);

			// the taken tile and two tiles away from the free land are all refused, and none of
			// the three uses up a footman
			Assert.Contains("can't place", game.Run("drag Footman -8 0"));
			Assert.Contains("can't place", game.Run("drag Footman 13 0"));
			Assert.Contains("can't place", game.Run("drag Footman 0 0"));
			Assert.Contains("Footman: \"Footman: 4\"", game.Run("show"));
			Assert.Equal(1, TestGame.Resource("Footman").placedCount);
			// allUnits holds the enemy's units as well as the one footman placed
			Assert.Equal(4, scenario.allUnits.Count);

			// a footman placed in a battle prep is back to be placed after a restart
			game.Restart();
			Assert.Contains("Footman: \"Footman: 5\"", game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2\nshow"));
		}
	}

	[Fact]
	public void LandAndAntiPlacementFollowTheExpansionAndTheEnemysArmedUnits()
	{
		using (TestGame game = new TestGame())
		{
			string shown = game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 3\nshow");
			// there are three anti-placement areas while the archer tower stands and two once it
			// has no hit points
			Assert.Contains("AntiPlacementArea-3x2: [white_pixel]\n        (2 more the same)", shown);
			Assert.Equal(new Vector3(864, 864, 0), Scenario.activeScenario.land.groundLayerWidget.transform.localScale);
			Assert.Equal(new Vector3(434, 434, 2), Scenario.activeScenario.land.boxCollider.extents);

			// setting hit points to zero is enough for the areas to drop the tower on the next
			// frames
			Unit(UnitType.ArcherTower).hitPoints = 0;
			shown = game.Run("frames 2\nshow");
			Assert.Contains("AntiPlacementArea0x0: [white_pixel]\n        (1 more the same)", shown);
		}
	}

	[Fact]
	public void FightEndsWithTheLootTheTroopsLostAndVictory()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2\n" + DeployFive + "\nclick StartButton\nframes 1");
			Scenario scenario = Scenario.activeScenario;
			Assert.Equal(ScenarioState.Simulating, scenario.state);
			// 60 seconds is enough for five footmen to end the fight
			string shown = game.Run("wait 60\nshow");
			Assert.Equal(ScenarioState.SimulationOver, scenario.state);
			// the 50 dropped is part of the 77 spoils and is not added on top of them: 500 + 77 =
			// 577
			Assert.Contains("DropItem: \"+50 Gold\"", shown);
			Assert.Contains("Spoils: \"Spoils\"\n          Xp: \"17 Xp\"\n          Gold: \"77 Gold\"", shown);
			Assert.Equal(577, TestGame.Resource("Gold").availableCount);
			// the victory brings one ruby over the 10 held
			Assert.Equal(1, TestGame.Resource("RubyFree").availableCount - 10);

			int states = 0;
			// after the simulation is over, destroying the scenario goes through two state changes
			// and ends in Victory
			scenario.OnScenarioStateChange += delegate { states++; };
			scenario.DoDestroy();
			Assert.Equal(ScenarioState.Victory, scenario.state);
			Assert.Equal(2, states);
			// troops that survived are no longer counted as placed
			Assert.Equal(0, TestGame.Resource("Footman").placedCount);
		}
	}

	[Fact]
	public void LostTroopsAreGoneAndALostBattleEndsWithoutVictory()
	{
		using (TestGame game = new TestGame())
		{
			// one footman alone loses the fight and is not given back: 5 became 4 available, with
			// none placed
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2\ndrag Footman -3 4\nclick StartButton\nwait 20");
			Scenario scenario = Scenario.activeScenario;
			Assert.Equal(ScenarioState.SimulationOver, scenario.state);
			Assert.Equal(4, TestGame.Resource("Footman").availableCount);
			Assert.Equal(0, TestGame.Resource("Footman").placedCount);
			scenario.DoDestroy();
			// a lost battle exits and never reaches Victory
			Assert.Equal(ScenarioState.Exiting, scenario.state);
		}
	}

	[Fact]
	public void TroopsGoForTheRallyPointFirst()
	{
		using (TestGame game = new TestGame())
		{
			// the click on the farm after the start makes it the rally point
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2\n" + DeployFive + "\nclick StartButton\nframes 1\nclick Farm");
			// a tower can't go to the rally point: it shoots what is in its range
			Scenario.activeScenario.AddUnit(PrefabReference.GetReference<RtsUnit>("RtsUnit/ArcherTower"), UnitTeam.Player, new Vector2(-3, 5));
			game.Run("wait 2");
			Assert.True(Unit(UnitType.ArcherTower).hitPoints < 200);
			game.Run("wait 10");
			// the farm falls and the castle keeps its full 500, so the troops went for the farm
			// and not the castle
			Assert.False(Unit(UnitType.Farm).isAlive);
			Assert.True(Unit(UnitType.Castle).hitPoints == 500);
		}
	}

	[Fact]
	public void LevelRisesAsFarAsTheLevelCurveGoes()
	{
		using (TestGame game = new TestGame())
		{
			// 2000 xp would carry past level 10, but the level stops there
			TestGame.Resource("Xp").availableCount = 2000;
			TestGame.Resource("Level").availableCount = 9;
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2\ndrag Footman -8 0\nclick StartButton\nwait 60");
			Assert.Equal(ScenarioState.SimulationOver, Scenario.activeScenario.state);
			Assert.Equal(10, TestGame.Resource("Level").availableCount);
		}
	}

	[Fact]
	public void AttackDuringABattleWaitsForThePlayersBase()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u2\nframes 2\ndrag Footman -3 4");
			// wait 15 lets the attack notice arrive with the next ping, while the battle prep is
			// still open
			string shown = game.Run("notify attacked {\"enemy_user\": {\"uid\": \"u7\", \"nickname\": \"Grim\"}, \"ownerId\": \"me\", \"enemyId\": \"u7\", \"scenarioName\": \"base\", \"replayId\": \"r1\"}\nwait 15\nclick Alert/Close\nframes 1\nshow");
			// during a battle the revenge button is not shown and the current enemy is kept
			Assert.DoesNotContain("RevengeButton", shown);
			Assert.Equal("u2", Scenario.activeScenario.enemyUser.uid);

			// the revenge is only offered once the battle is over and the player base is back
			game.Run("click StartButton\nwait 20\nclick Continue\nframes 2\nclick RevengeButton\nframes 2");
			Assert.Equal("u7", Scenario.activeScenario.enemyUser.uid);
		}
	}

	[Fact]
	public void RevengeAttacksTheAttackersBaseTheSameEveryTime()
	{
		using (TestGame game = new TestGame())
		{
			string attacked = "notify attacked {\"enemy_user\": {\"uid\": \"u3\", \"nickname\": \"Grim\"}, \"ownerId\": \"me\", \"enemyId\": \"u3\", \"scenarioName\": \"base\", \"replayId\": \"r1\", \"goldStolen\": 0}";
			Assert.DoesNotContain("RevengeButton", game.Run("frames 3\nshow"));
			game.Run(attacked + "\nwait 15\nframes 1\nclick Alert/Close\nframes 1");
			string shown = game.Run("click RevengeButton\nframes 2\nshow");
			Assert.Equal("u3", Scenario.activeScenario.enemyUser.uid);
			Assert.DoesNotContain("PlayerBase", shown);
			// the part of the output before the ground layer lists the enemy's units
			string units = shown.Substring(0, shown.IndexOf("      Ground"));

			// a second attack by the same user must not change the base that revenge loads
			game.Run("notify attacked {\"enemy_user\": {\"uid\": \"u3\", \"nickname\": \"Grim\"}, \"ownerId\": \"me\", \"enemyId\": \"u3\", \"scenarioName\": \"base\", \"replayId\": \"r2\"}");
			ScenarioFactory.LoadPlayerBase();
			game.Run(attacked + "\nwait 15\nframes 1\nclick Alert/Close\nframes 1\nclick RevengeButton\nframes 2");
			Assert.StartsWith(units, game.Run("show"));
		}
	}

	[Fact]
	public void WarCountsTheTowersTheAttackerDestroys()
	{
		using (TestGame game = new TestGame())
		{
			// with the rally point on the archer tower, the war counts the tower destroyed for the
			// attacker
			game.Run("frames 3\nclick MapButton\nframes 2\nclick rival\nframes 2\n" + DeployFive + "\nclick StartButton\nframes 1\nclick ArcherTower\nwait 15");
			WarData war = Scenario.activeScenario.warData;
			Assert.Equal(WarGoalType.Towers, war.goalType);
			Assert.False(Unit(UnitType.ArcherTower).isAlive);
			Assert.Equal(1, war.uid1Count);
		}
	}
}
