using System.Text;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	// step 4: the attack back, by clicks and drags alone
	const string AttackBack = "frames 5\ndrag Footman -4 3\ndrag Footman -4 2\ndrag Footman -4 1\ndrag Footman -4 0\ndrag Footman -3 3\nframes 2\n"
		+ "click ArcherTower\nframes 2\nclick StartButton\nwait 30\nclick Continue\nframes 2";
	const string UpgradeFootmen = "click ArmyButton\nframes 2\nclick cftFootman/Upgrades\nframes 2\nclick cftUpFtmDmg/Train\nframes 2\nclick ArmyUpgradesDialog/Speedup\nframes 3";
	const string UpgradeFarm = "click Farm\nframes 2\nclick 0-UpgradeDisplay\nframes 2\nclick UpgradeSpeedup\nframes 3";

	static string Repeat(string line, int times)
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < times; i++)
		{
			text.Append(line).Append('\n');
		}
		return text.ToString();
	}

	static string DeployAll(int count)
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < count; i++)
		{
			// nine per column with y from -4 to 4, each column one to the left of the last from x
			// = -8: i = 19 gives x -10, y -3
			text.Append("drag Footman ").Append(-8 - i / 9).Append(' ').Append(i % 9 - 4).Append('\n');
		}
		return text.ToString();
	}

	[Fact]
	public void NewPlayerPlaysTheTutorialToItsEnd()
	{
		using (TestGame game = new TestGame(true))
		{
			Analytics.events.Clear();
			Assert.Contains("TutorialMessage: \"Drag your footmen onto the glowing tiles.\"", game.Run("frames 5\nshow"));
			// during the tutorial only the glowing tiles take a footman
			Assert.Contains("can't place", game.Run("drag Footman -8 0"));
			game.Run(AttackBack);
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step5_UpgradeFootmen));
			// the attack back wins 17 gold
			Assert.Equal(17, TestGame.Resource("Gold").availableCount - 500);

			game.Run("click ArmyButton\nframes 2\nclick cftFootman/Train\nframes 1");
			// training is not allowed before step 7, so nothing goes into crafting
			Assert.Equal(0, TestGame.Resource("Footman").craftingCount);
			game.Run("click ArmyDialog/Close\nframes 1\n" + UpgradeFootmen);
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step6_UpgradeFarm));
			game.Run(UpgradeFarm);
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step7_TrainUpgradedTroops));

			string shown = game.Run("click ArmyButton\nframes 2\nclick cftFootman/Train\nframes 2\nshow");
			// training one leaves 14 more to go
			Assert.Contains("TutorialMessage: \"(Train 14 more troops.)\"", shown);
			Assert.DoesNotContain("UpgradeClose", shown);
			// 15 clicks are more than the gold pays for, so the dialog asking for more resources
			// has to be closed before the speedup
			game.Run(Repeat("click cftFootman/Train", 15) + "frames 2\nclick NeedMoreResourcesDialog/Close\nframes 1\nclick ArmyDialog/Speedup\nwait 1.5");
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step8_ViewMap));

			game.Run("click MapButton\nframes 3\nclick u1\nframes 3");
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step9_AttackPlayer));
			game.Run(DeployAll(20) + "frames 2\nclick StartButton\nwait 60\nclick Continue\nframes 3");
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step10_PnAndNicknamePrompt));
			Assert.Contains("Title: \"Well done!\"", game.Run("show"));
			// after the tutorial the player has five footmen to place and 10 rubies
			Assert.Equal(5, TestGame.Resource("Footman").availableToPlaceCount);
			Assert.Equal(10, TestGame.Resource("RubyFree").availableCount);

			shown = game.Run("click TutorialEndDialog/Close\nframes 3\nshow");
			// the push notification prompt stores the token
			Assert.Equal("push-token-1", UserDataManager.instance.localUser.pnToken);
			Assert.Contains("Nickname: \"", shown);
			game.Run("click Submit\nframes 3");
			Assert.True(TutorialManager.HasCompletedTutorial);
			Assert.NotEqual("", UserDataManager.instance.localUser.nickname);
			Assert.Contains("Analytics: TutorialFinished", game.log.ToString());
			// the whole tutorial sends 12 events that start with "Tutorial"
			Assert.Equal(12, Analytics.events.FindAll(delegate(string e) { return e.StartsWith("Tutorial"); }).Count);

			game.Restart();
			Assert.DoesNotContain("TutorialMessage", game.Run("frames 5\nshow"));
			Assert.True(TutorialManager.HasCompletedTutorial);
		}
	}

	[Fact]
	public void RestartResumesAtTheStepReached()
	{
		using (TestGame game = new TestGame(true))
		{
			game.Run(AttackBack + "\n" + UpgradeFootmen);
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step6_UpgradeFarm));
			game.Restart();
			string shown = game.Run("frames 5\nshow");
			Assert.Contains("TutorialMessage: \"Let's upgrade your farm so you can have a larger Army\"", shown);
			// the map button stays hidden during the farm upgrade step
			Assert.DoesNotContain("MapButton", shown);
			game.Run(UpgradeFarm);
			Assert.True(TutorialManager.IsOnStep(TutorialState.Step7_TrainUpgradedTroops));
		}
	}

	[Fact]
	public void RestartDuringTheLastStepEndsTheTutorialAfterTheAttack()
	{
		using (TestGame game = new TestGame(true))
		{
			// from the last step, the attack alone leads to the end dialog
			TutorialManager.savedState = TutorialState.Step10_PnAndNicknamePrompt;
			game.Run("frames 5\nclick MapButton\nframes 3\nclick u1\nframes 3\n" + DeployAll(5) + "frames 2\nclick StartButton\nwait 60\nclick Continue\nframes 3");
			Assert.Contains("Title: \"Well done!\"", game.Run("show"));
			Assert.Contains("Nickname: \"", game.Run("click TutorialEndDialog/Close\nframes 3\nshow"));
			game.Run("click Submit\nframes 3");
			Assert.True(TutorialManager.HasCompletedTutorial);
		}
	}

	[Fact]
	public void AttackThatCantLoadSaysTheServerCantBeReached()
	{
		using (TestGame game = new TestGame(true))
		{
			TutorialManager.savedState = TutorialState.Step8_ViewMap;
			game.Run("frames 5\nclick MapButton\nframes 3");
			Host.server.Stop();
			Assert.Contains("Body: \"The server could not be reached. Please try again later.\"", game.Run("click u1\nframes 3\nshow"));
		}
	}

	[Fact]
	public void ContinueAfterABattleShowsTheLevelUpThenLoadsTheBase()
	{
		using (TestGame game = new TestGame())
		{
			TestGame.Resource("Xp").availableCount = 20;
			game.Run("frames 3\nclick MapButton\nframes 2\nclick u1\nframes 2\n" + DeployAll(5) + "click StartButton\nwait 60");
			// the level rises when the battle ends, before Continue is clicked
			Assert.Equal(2, TestGame.Resource("Level").availableCount);
			string shown = game.Run("click Continue\nframes 2\nshow");
			// Continue shows the level up first and loads the player base behind it
			Assert.Contains("Message: \"You reached Level 2!\"", shown);
			Assert.Contains("Scenario PlayerBase: BattlePrep", shown);
		}
	}
}
