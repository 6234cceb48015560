using UnityEngine;
using System.Collections.Generic;

// A notification that the server hands the client with its answers, {"type": ..., "data": ...}.
public class ServerNotification
{
	public string type;
	public object data;
	public bool isPersistent = true;

	// makes the notification class whose NOTIF_TYPE is the type; an unknown type is logged and dropped
	public static ServerNotification FromDictionary(Dictionary<string, object> dict)
	{
		// "type" must be present, since a missing key throws. "data" is optional and becomes null.
		string type = dict["type"].ToString();
		object data = dict.ContainsKey("data") ? dict["data"] : null;
		switch (type)
		{
			case TextAlertNotification.NOTIF_TYPE:
				return new TextAlertNotification(data);
			case ResourceDeltaNotification.NOTIF_TYPE:
				return new ResourceDeltaNotification(data);
			case WarOverNotification.NOTIF_TYPE:
				return new WarOverNotification(data);
			case BaseAttackedNotification.NOTIF_TYPE:
				// An attack is shown, and its notification destroyed, right away. The object is
				// still returned.
				BaseAttackedNotification attacked = new BaseAttackedNotification(data);
				TellBaseAttacked(attacked);
				return attacked;
			default:
				Debug.LogWarning("Unknown notification type: " + type);
				return null;
		}
	}

	// tells the player who attacked and what they took; the base keeps the attacker for revenge
	static void TellBaseAttacked(BaseAttackedNotification attacked)
	{
		BattleResult result = attacked.GetBattleResult();
		UIDialogManager.instance.ShowAlert("Your Base Was Attacked!", (attacked.enemyUser != null ? attacked.enemyUser.nickname : "An enemy")
			+ " attacked your base and took " + System.Math.Floor(result.goldStolen) + " gold, " + System.Math.Floor(result.woodStolen) + " wood and "
			+ System.Math.Floor(result.metalStolen) + " metal!");
		attacked.Destroy();

		if (attacked.enemyUser != null)
		{
			// Kept even when no scenario is open, so the attacker stays known for revenge.
			ScenarioFactory.baseAttacker = attacked.enemyUser;
			// The revenge button shows only on the player's own base, not during an attack.
			if (Scenario.activeScenario != null && !Scenario.activeScenario.playerIsAttacking)
			{
				ScenarioFactory.ShowRevengeButton(Scenario.activeScenario);
			}
		}
	}
}
