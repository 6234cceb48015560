/*
 * Builds a BattleResult from a server dictionary. It copies the ids when present. For each
 * resource, the server's "…Stolen" value becomes the enemy-awarded amount, and the stolen amount
 * is that value scaled by that resource's percentage in GameConstants.instance.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BattleResultFactory {

	public static BattleResult FromServerData(Dictionary<string, object> serverData, Transform transform) {
		BattleResult result = new BattleResult();

		if (serverData.ContainsKey("ownerId"))
			result.ownerId = serverData["ownerId"].ToString();
		if (serverData.ContainsKey("enemyId"))
			result.enemyId = serverData["enemyId"].ToString();

		// Zeroing both first means a missing key leaves this resource at 0 on both sides.
		result.goldStolen = result.goldEnemyAwarded = 0;
		if (serverData.ContainsKey("goldStolen")) {
			// The boxed value must be a double for this unboxing cast. For example, 200 with
			// stolenPctGold 0.5 gives awarded 200 and stolen 100.
			result.goldEnemyAwarded = (double)serverData["goldStolen"];
			result.goldStolen = result.goldEnemyAwarded * GameConstants.instance.stolenPctGold;
		}

		result.woodStolen = result.woodEnemyAwarded = 0;
		if (serverData.ContainsKey("woodStolen")) {
			result.woodEnemyAwarded = (double)serverData["woodStolen"];
			result.woodStolen = result.woodEnemyAwarded * GameConstants.instance.stolenPctWood;
		}

		result.metalStolen = result.metalEnemyAwarded = 0;
		if (serverData.ContainsKey("metalStolen")) {
			result.metalEnemyAwarded = (double)serverData["metalStolen"];
			result.metalStolen = result.metalEnemyAwarded * GameConstants.instance.stolenPctMetal;
		}

		return result;
	}
}
