/*
 * Handles the continue button on the spoils dialog. During the tutorial's attack-back step it
 * hands control to that step; otherwise it queues a level-up dialog if the level rose during the
 * attack, then loads the player base.
 */
using UnityEngine;
public class SpoilsDialogContinueButton : MonoBehaviour
{
	void OnClick()
	{
		// The completed-tutorial check comes first, so the tutorial state is not queried once the
		// tutorial is done.
		if(!TutorialManager.HasCompletedTutorial
			&& TutorialManager.instance.CurrentStateEquals(TutorialState.Step4_AttackBack))
		{
			TutorialManager.instance.GetCurrentState<Step4_AttackBackState>().OnContinueButtonClick();
		
			return;
		}

		BattleSharedUI battleSharedUi = Scenario.activeScenario.currentCommonUI;
	
		if(battleSharedUi.currentPlayerLevel > battleSharedUi.playerLevelAtAttackStart)
		{
			LevelUpDialog dlg = (LevelUpDialog)UIDialogManager.instance.ShowDialog("LevelUpDialog", ShowDialogMode.QueueIfDialogOpen);
			// The new level comes from rounding the Level resource's available count.
			dlg.Init(Mathf.RoundToInt((float)PrefabReference.GetReference<Resource>("Resource/Level").availableCount), true, "Level");
		}
	
		ScenarioFactory.LoadPlayerBase();
	}
}
