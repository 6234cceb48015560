using UnityEngine;
using System.Collections.Generic;

// Runs the tutorial: the state object of the step reached gets Enter on entering, Execute each frame
// and Exit on leaving; the step reached is kept in the saved game.
public class TutorialManager : MonoBehaviour
{
	const string StateKey = "tutorialState";

	public static TutorialManager instance;

	public Transform uiRootTransform;
	public UILabel messageLabel;

	[HideInInspector]
	public float stateElapsedTime;
	// the scenario the states share
	[HideInInspector]
	public Scenario scenario;

	private Dictionary<TutorialState, TutorialStateBase> _states = new Dictionary<TutorialState, TutorialStateBase>();
	private TutorialStateBase _currentState;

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

	void Awake()
	{
		instance = this;
		_states[TutorialState.Step4_AttackBack] = new Step4_AttackBackState();
		_states[TutorialState.Step5_UpgradeFootmen] = new Step5_UpgradeFootmenState();
		_states[TutorialState.Step6_UpgradeFarm] = new Step6_UpgradeFarmState();
		_states[TutorialState.Step7_TrainUpgradedTroops] = new Step7_TrainUpgradedTroopsState();
		_states[TutorialState.Step8_ViewMap] = new Step8_ViewMapState();
		_states[TutorialState.Step9_AttackPlayer] = new Step9_AttackPlayerState();
		_states[TutorialState.Step10_PnAndNicknamePrompt] = new Step10_PnAndNicknamePromptState();
		foreach (TutorialStateBase state in _states.Values)
		{
			state.tutorialManager = this;
		}
	}

	// resumes the tutorial at the step reached, in the scenario shown; steps 9 and 10 start in the
	// attack on the enemy, which a restart can't rebuild, so the attack begins again from the map
	public void StartTutorial()
	{
		scenario = Scenario.activeScenario;
		bool inTheAttack = savedState == TutorialState.Step9_AttackPlayer || savedState == TutorialState.Step10_PnAndNicknamePrompt;
		SetState(inTheAttack ? TutorialState.Step8_ViewMap : savedState);
	}

	public void SetState(TutorialState state)
	{
		if (_currentState != null)
		{
			_currentState.Exit();
		}
		savedState = state;
		stateElapsedTime = 0;
		_states.TryGetValue(state, out _currentState);
		if (_currentState != null)
		{
			_currentState.Enter();
		}
		else
		{
			HideTutorialMessage();
		}
	}

	void Update()
	{
		if (_currentState != null)
		{
			stateElapsedTime += Time.deltaTime;
			_currentState.Execute();
		}
	}

	public bool CurrentStateEquals(TutorialState state)
	{
		return _currentState != null && savedState == state;
	}

	public T GetCurrentState<T>() where T : TutorialStateBase
	{
		return _currentState as T;
	}

	// important: whether the message asks for the player's action now
	public void ShowTutorialMessage(string text, bool important)
	{
		messageLabel.text = important ? text : "(" + text + ")";
		Rendering.Show(messageLabel.transform);
	}

	public void HideTutorialMessage()
	{
		Rendering.Hide(messageLabel.transform);
	}
}
