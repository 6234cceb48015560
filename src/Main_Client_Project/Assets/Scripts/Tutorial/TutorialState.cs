/// <summary>
/// The step is saved as its int value, so reordering the members changes saved progress.
/// </summary>
public enum TutorialState
{
	Step4_AttackBack,
	Step5_UpgradeFootmen,
	Step6_UpgradeFarm,
	Step7_TrainUpgradedTroops,
	Step8_ViewMap,
	Step9_AttackPlayer,
	Step10_PnAndNicknamePrompt,
	TutorialFinished
}
