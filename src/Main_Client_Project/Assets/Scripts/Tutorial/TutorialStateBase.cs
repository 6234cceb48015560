public abstract class TutorialStateBase
{
	public TutorialManager tutorialManager;

	// shared from state to state; reads as null once destroyed
	public Scenario scenario
	{
		get { return tutorialManager.scenario; }
		set { tutorialManager.scenario = value; }
	}

	// setting it changes the manager's state
	public TutorialState State
	{
		get { return TutorialManager.savedState; }
		set { tutorialManager.SetState(value); }
	}

	public abstract void Enter();
	public abstract void Execute();
	public abstract void Exit();
}
