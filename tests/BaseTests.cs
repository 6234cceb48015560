using UnityEngine;
using Xunit;

public class BaseTests
{
	const string OpenArmy = "frames 3\nclick ArmyButton\nframes 2";

	[Fact]
	public void PlayerBaseLoadsWithItsStructuresAndBottomButtons()
	{
		using (TestGame game = new TestGame())
		{
			string shown = game.Run("frames 3\nshow");
			Assert.Contains("Scenario PlayerBase: BattlePrep\n  Castle Player tile (0, 0) hp 500\n  Farm Player tile (2, -1) hp 150\n  ArcherTower Player tile (-2, 1) hp 200\n", shown);
			Assert.Contains("ArmyButton: [ArmyButton]", shown);
			Scenario.activeScenario.currentCommonUI.HideBottomUIButtons();
			Assert.DoesNotContain("ArmyButton", game.Run("show"));
			Assert.Contains("nothing to click", game.Run("click ArmyButton"));
		}
	}

	[Fact]
	public void TrainingPaysQueuesAndCompletesInGameTime()
	{
		using (TestGame game = new TestGame())
		{
			game.Run(OpenArmy + "\nclick cftFootman/Train\nframes 1");
			Resource footman = TestGame.Resource("Footman");
			Assert.Equal(475, TestGame.Resource("Gold").availableCount);
			Assert.Equal(1, footman.craftingCount);
			Assert.Equal(5, footman.availableCount);
			Assert.Contains("Message: \"Training 1 Footman\"", game.Run("show"));
			game.Run("click ArmyDialog/Close\nclick MapButton\nframes 2\nclick u1\nwait 19");
			Assert.Equal(1, footman.craftingCount);
			string shown = game.Run("wait 1\nshow");
			Assert.Equal(0, footman.craftingCount);
			Assert.Equal(6, footman.availableCount);
			Assert.Contains("Footman: \"Footman: 6\"", shown);
		}
	}

	[Fact]
	public void CraftsInProgressCompleteAfterARestart()
	{
		using (TestGame game = new TestGame())
		{
			game.Run(OpenArmy + "\nclick cftFootman/Train\nclick cftFootman/Train\nclick cftFootman/Upgrades\nframes 2\nclick cftUpFtmDmg/Train");
			game.Restart();
			game.Run("frames 3\nwait 60");
			Assert.Equal(7, TestGame.Resource("Footman").availableCount);
			Assert.Equal(0, TestGame.Resource("Footman").craftingCount);
			Assert.Equal(1, TestGame.Resource("FootmanDamageUpgrade").availableCount);
		}
	}

	[Fact]
	public void HoldingTheButtonRepeatsUntilTheFirstFailure()
	{
		using (TestGame game = new TestGame())
		{
			game.Run(OpenArmy);
			TestGame.Resource("Gold").availableCount = 60;
			game.Run("press cftFootman/Train 2");
			Assert.Equal(2, TestGame.Resource("Footman").craftingCount);
			Assert.Equal(2, Count(game.log.ToString(), "Sound: ui_button_up"));
			Assert.Equal(1, Count(game.log.ToString(), "Sound: ui_button_down"));
			Assert.Equal("NeedMoreResourcesDialog", UIDialogManager.instance.activeDialog.referenceName);

			// the click that follows the release of a hold that repeated crafts nothing; the next click does
			game.Run("click NeedMoreResourcesDialog/Close\nframes 1");
			TestGame.Resource("Gold").availableCount = 500;
			game.Run("press cftFootman/Train 1\nclick cftFootman/Train");
			Assert.Equal(Count(game.log.ToString(), "Sound: ui_button_up"), TestGame.Resource("Footman").craftingCount);
			game.Run("click cftFootman/Train");
			Assert.Equal(Count(game.log.ToString(), "Sound: ui_button_up") + 1, TestGame.Resource("Footman").craftingCount);
		}
	}

	static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void CraftsThatCantStartOpenTheRightDialogOrNothing()
	{
		using (TestGame game = new TestGame())
		{
			game.Run(OpenArmy);
			TestGame.Resource("Gold").availableCount = 10;
			Assert.Contains("Message: \"You need 15 more Gold\"", game.Run("click cftFootman/Train\nframes 1\nshow"));
			game.Run("click NeedMoreResourcesDialog/Close\nframes 1");

			TestGame.Resource("Gold").availableCount = 500;
			TestGame.Resource("Level").availableCount = 0;
			game.Run("click cftFootman/Train\nframes 1");
			Assert.Equal(0, TestGame.Resource("Footman").craftingCount);
			Assert.Equal("ArmyDialog", UIDialogManager.instance.activeDialog.referenceName);

			game.Run("click ArmyDialog/Close\nframes 1\nclick SpeedupButton\nframes 1\nclick Buy\nclick Buy\nclick Buy\nclick Buy\nframes 2");
			Assert.Equal(6, TestGame.Resource("Speedup").availableCount);
			Assert.Equal("PremiumPurchaseDialog", UIDialogManager.instance.activeDialog.referenceName);
		}
	}

	[Fact]
	public void UpgradesDialogListsTheUpgradeAndTheLockFollowsItsRequirements()
	{
		using (TestGame game = new TestGame())
		{
			string shown = game.Run(OpenArmy + "\nclick cftFootman/Upgrades\nframes 2\nshow");
			Assert.Contains("Name: \"FootmanDamageUpgrade\"", shown);
			Assert.Contains("Stat: \"+2\"", shown);
			Assert.DoesNotContain("Lock", shown);

			game.Run("click cftUpFtmDmg/Train\nframes 1\nclick ArmyUpgradesDialog/Speedup\nframes 1");
			Assert.Equal(1, TestGame.Resource("FootmanDamageUpgrade").availableCount);
			shown = game.Run("show");
			Assert.Contains("Cost: \"75 Gold\"", shown);
			Assert.Contains("Lock: [Lock]", shown);
		}
	}

	[Fact]
	public void SpeedupFinishesTheQueueForOneSpeedupAndSaysSoWhenNoneAreLeft()
	{
		using (TestGame game = new TestGame())
		{
			int changes = 0;
			TestGame.Resource("Speedup").OnResourceChanged += delegate { changes++; };
			game.Run(OpenArmy + "\nclick cftFootman/Train\nclick cftFootman/Train\nframes 1\nclick ArmyDialog/Speedup\nframes 1");
			Assert.Equal(7, TestGame.Resource("Footman").availableCount);
			Assert.Equal(2, TestGame.Resource("Speedup").availableCount);
			Assert.Equal(1, changes);

			TestGame.Resource("Speedup").availableCount = 0;
			string shown = game.Run("click cftFootman/Train\nframes 1\nclick ArmyDialog/Speedup\nframes 1\nshow");
			Assert.Contains("Message: \"You have no speedups left!\"", shown);
			Assert.Equal(1, TestGame.Resource("Footman").craftingCount);
		}
	}

	[Fact]
	public void ResourceDialogShowsTheResourceAndExchangesRubiesForIt()
	{
		using (TestGame game = new TestGame())
		{
			string shown = game.Run(OpenArmy + "\nclick GoldButton\nframes 1\nshow");
			Assert.Contains("Description: \"Gold pays for troops and buildings.\"", shown);
			Assert.Contains("Storage: \"Gold Stored: [0088CC]500/2000[-]\"", shown);
			Assert.Contains("Source: [Ruby]\n    Destination: [Gold]\n    Exchange: \"Get 250 Gold for 5 Rubies\"", shown);
			game.Run("click Buy\nframes 2");
			Assert.Equal(750, TestGame.Resource("Gold").availableCount);
			Assert.Equal(5, TestGame.Resource("RubyFree").availableCount);

			game.Run("click ResourceDialogGold/Close\nframes 1");
			Assert.Equal("ArmyDialog", UIDialogManager.instance.activeDialog.referenceName);
			ButtonShowResourceDialog speedupButton = Host.FindClickable("SpeedupButton").GetComponent<ButtonShowResourceDialog>();
			speedupButton.flipDirection = true;
			shown = game.Run("click SpeedupButton\nframes 1\nshow");
			Assert.DoesNotContain("Stored", shown);
			Assert.Contains("Description: \"Speedups finish training and upgrades at once.\"", shown);
			Assert.Contains("Source: [Speedup]\n    Destination: [Ruby]", shown);
		}
	}

	[Fact]
	public void PurchaseFailsOnThisPlatformAndGivesNoRubies()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3");
			UIDialogManager.ShowPremiumPurchaseDialog();
			Assert.Contains("rubies_small: \"Pouch of Rubies (50 Rubies) $0.99\"", game.Run("frames 1\nshow"));
			string shown = game.Run("click rubies_small\nwait 1.9\nshow");
			Assert.DoesNotContain("Purchase Failed", shown);
			shown = game.Run("wait 0.2\nshow");
			Assert.Contains("Body: \"The purchase failed: not implemented for this platform\"", shown);
			Assert.Equal(0, TestGame.Resource("RubyPurchased").availableCount);
		}
	}

	[Fact]
	public void DialogsWaitTheirTurnAndCloseButtonsCloseThem()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("frames 3");
			UIDialog first = UIDialogManager.instance.ShowAlert("First", "one");
			UIDialogManager.instance.ShowAlert("Second", "two");
			bool closed = false;
			first.OnDialogClose += delegate { closed = true; };
			string shown = game.Run("frames 1\nshow");
			Assert.Contains("Title: \"First\"", shown);
			Assert.DoesNotContain("Second", shown);

			shown = game.Run("click Alert/Close\nframes 1\nshow");
			Assert.True(closed);
			Assert.DoesNotContain("First", shown);
			Assert.Contains("Title: \"Second\"", shown);
			game.Run("click Alert/Close\nframes 1");
			Assert.False(UIDialogManager.instance.IsShowingDialog);
		}
	}
}
