/*
 * On click in BattlePrep only, hides itself, records the player's level, then sets Simulating.
 */
using UnityEngine;

public class BattleStartButton : MonoBehaviour
{
	void OnClick()
	{
		Scenario scenario = NGUITools.FindInParents<Scenario>(gameObject);
		if (scenario.state == ScenarioState.BattlePrep)
		{
			Rendering.Hide(transform);
			scenario.currentCommonUI.playerLevelAtAttackStart = scenario.currentCommonUI.currentPlayerLevel;
			scenario.state = ScenarioState.Simulating;
		}
	}
}
