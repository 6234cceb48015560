using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	const string StateKey = "tutorialState";

	// the step reached, kept in the saved game; a new player starts at the attack back
	public static TutorialState savedState
	{
		get
		{
			if (!PersistenceCached.HasKey(StateKey))
			{
				return TutorialState.Step4_AttackBack;
			}
			return (TutorialState)PersistenceCached.GetInt(StateKey);
		}
		set
		{
			PersistenceCached.SetInt(StateKey, (int)value);
		}
	}

	public static bool HasCompletedTutorial
	{
		get { return savedState == TutorialState.TutorialFinished; }
	}

	public static bool IsOnStep(TutorialState state)
	{
		return savedState == state;
	}
}
