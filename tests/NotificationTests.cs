/*
 * Checks how server notifications are shown and applied. Each game test queues notifications with
 * "notify" commands, lets the next server ping deliver them, and then reads the rendered UI from
 * "show" together with the captured log. Effects are checked on that text, on resource counts read
 * through TestGame.Resource, and on the active scenario. One test instead reads war data straight
 * from JSON without starting a game.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NotificationTests
{
	// the notifications queued on the server arrive with the next ping
	static string Notify(TestGame game, string notifications)
	{
		// "frames 3" lets the game start and load its config before anything is queued. "wait 15"
		// matches the 15-second serverPingTime that StartTests asserts, so the ping that carries
		// the notifications happens. One more frame renders the result before "show".
		return game.Run("frames 3\n" + notifications + "\nwait 15\nframes 1\nshow");
	}

	[Fact]
	public void AlertShowsItsTitleAndBody()
	{
		using (TestGame game = new TestGame())
		{
			// The C# literal produces an argument wrapped in quotes with its inner quotes
			// backslash-escaped, so the whole alert payload is passed to the command.
			string shown = Notify(game, "notify alert \"{\\\"title\\\": \\\"Hello\\\", \\\"body\\\": \\\"From the server\\\"}\"");
			Assert.Contains("Title: \"Hello\"\n    Body: \"From the server\"", shown);
		}
	}

	[Fact]
	public void ResourceDeltaGivesTheResourceAndBadDataChangesNothing()
	{
		using (TestGame game = new TestGame())
		{
			// All four notifications arrive with the same ping. Only "Gold:100" is expected to
			// apply. "Gold100" lacks the colon, "Diamonds:5" is expected to fail parsing, and
			// "bogus" is an unknown type.
			string shown = Notify(game, "notify resourcedelta \"Gold:100\"\nnotify resourcedelta \"Gold100\"\nnotify resourcedelta \"Diamonds:5\"\nnotify bogus 1");
			Assert.Contains("Sound: got_resources", game.log.ToString());
			Assert.Contains("Title: \"Got Resources!\"\n    Body: \"You just received 100 Gold!\"", shown);
			// Gold starts at 500, as ResourceTests shows, so 600 means that only the single
			// 100-gold delta was applied.
			Assert.Equal(600, TestGame.Resource("Gold").availableCount);
			Assert.Contains("Error parsing resource delta info for notif: Gold100", game.log.ToString());
			Assert.Contains("Error parsing resource delta info for notif: Diamonds:5", game.log.ToString());
			Assert.Contains("Unknown notification type: bogus", game.log.ToString());

			// After a restart on the same saved game, gold is still 600. The delta was kept and
			// was not applied a second time.
			game.Restart();
			game.Run("frames 3");
			Assert.Equal(600, TestGame.Resource("Gold").availableCount);
		}
	}

	[Fact]
	public void WarWonGivesMetalUpToItsCapacityOnCloseAndWarLostGivesNone()
	{
		using (TestGame game = new TestGame())
		{
			// Both war results are queued together. Bob's win is shown first, and Ann's loss only
			// appears once the win dialog has been closed.
			string shown = Notify(game, "notify warover {\"enemyName\": \"Bob\", \"didWin\": 1, \"metalReward\": 600}\nnotify warover {\"enemyName\": \"Ann\", \"didWin\": 0, \"metalReward\": 50}");
			Assert.Contains("VictoryText: \"You defeated Bob and won 600 metal!\nThe spoils of victory are sweet.\"", shown);
			Assert.Contains("SpoilsAmount: \"600\"", shown);
			// No metal is given while the win dialog is still open.
			Assert.Equal(0, TestGame.Resource("Metal").availableCount);

			shown = game.Run("click WarWonDialog/Close\nframes 1\nshow");
			// Closing the dialog gives metal starting from 0, but a 600 reward ends at 500, which
			// is the cap.
			Assert.Equal(500, TestGame.Resource("Metal").availableCount);
			Assert.Contains("Title: \"War Lost!\"\n    Body: \"You lost the war with Ann.\nThe shame you feel is immense.\"", shown);
			game.Run("click Alert/Close\nframes 1");
			// Closing the lost-war alert leaves metal unchanged, even though that payload carried
			// a metalReward of 50.
			Assert.Equal(500, TestGame.Resource("Metal").availableCount);

			// a reward over the capacity takes nothing from what is already past it
			TestGame.Resource("Metal").availableCount = 550;
			Notify(game, "notify warover {\"enemyName\": \"Cy\", \"didWin\": 1, \"metalReward\": 50}");
			game.Run("click WarWonDialog/Close\nframes 1");
			Assert.Equal(550, TestGame.Resource("Metal").availableCount);
		}
	}

	[Fact]
	public void BaseAttackedTellsWhoAttackedAndWhatTheyTookAndTheBaseKeepsTheAttacker()
	{
		using (TestGame game = new TestGame())
		{
			// The payload carries the attacker's profile under enemy_user, plus stolen amounts of
			// 100 gold, 50 wood and 10 metal.
			string shown = Notify(game, "notify attacked {\"enemy_user\": {\"uid\": \"u7\", \"nickname\": \"Grim\", \"level\": 3}, \"ownerId\": \"me\", \"enemyId\": \"u7\", \"scenarioName\": \"base\", \"replayId\": \"r1\", \"goldStolen\": 100, \"woodStolen\": 50, \"metalStolen\": 10}");
			// The body shows 80, 40 and 5 where the payload sent 100, 50 and 10, so the shown
			// amounts are not the raw stolen values.
			Assert.Contains("Body: \"Grim attacked your base and took 80 gold, 40 wood and 5 metal!\"", shown);
			// The attacker from enemy_user is stored on the active scenario with its uid and
			// level.
			Assert.Equal("u7", Scenario.activeScenario.enemyUser.uid);
			Assert.Equal(3, Scenario.activeScenario.enemyUser.level);

			// The close click is passed in the notifications slot of Notify, so it runs after the
			// first frames and dismisses the earlier alert. This second attack has no enemy_user,
			// so the body falls back to "An enemy" and shows the missing wood and metal as 0.
			shown = Notify(game, "click Alert/Close\nnotify attacked {\"ownerId\": \"me\", \"enemyId\": \"u8\", \"scenarioName\": \"base\", \"replayId\": \"r2\", \"goldStolen\": 10}");
			Assert.Contains("Body: \"An enemy attacked your base and took 8 gold, 0 wood and 0 metal!\"", shown);
			// Without enemy_user, the scenario keeps the earlier attacker u7 instead of taking
			// enemyId u8.
			Assert.Equal("u7", Scenario.activeScenario.enemyUser.uid);
		}
	}

	[Fact]
	public void WarIsReadAsTheServerSendsIt()
	{
		Dictionary<string, object> enemy = (Dictionary<string, object>)JsonHelper.Deserialize(
			"{\"war\": {\"goalType\": \"Castle\", \"goalCount\": 3, \"uid1Count\": 1, \"uid2Count\": 2, \"uid1\": \"me\", \"uid2\": \"u7\"}}");
		// FromDictionary is given the inner "war" object, and the goalType string becomes a
		// WarGoalType value.
		WarData war = WarDataFactory.FromDictionary((Dictionary<string, object>)enemy["war"]);
		Assert.Equal(WarGoalType.Castle, war.goalType);
		// The five fields are compared together as one object array, so the counts must come back
		// as int.
		Assert.Equal(new object[] { 3, 1, 2, "me", "u7" }, new object[] { war.goalCount, war.uid1Count, war.uid2Count, war.uid1, war.uid2 });
	}

	[Fact]
	public void SyncingShowsWhileRequestsArePending()
	{
		using (TestGame game = new TestGame())
		{
			// On the first frame the start request is pending, so "Syncing..." shows. Once the
			// reply is in on the next frame, it is gone. After 15 seconds the ping request is
			// pending and it shows again.
			Assert.Contains("Syncing...", game.Run("frames 1\nshow"));
			Assert.DoesNotContain("Syncing...", game.Run("frames 1\nshow"));
			Assert.Contains("Syncing...", game.Run("wait 15\nshow"));
		}
	}
}
