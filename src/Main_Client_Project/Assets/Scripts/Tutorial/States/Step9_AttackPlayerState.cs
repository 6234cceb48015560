/*
 * Drives the tutorial step where the player places footman units and then starts an attack.
 * Execute waits for an active scenario, subscribes to its state changes and runs the handler once
 * at once, so the state the scenario is already in gets handled too. The handler sets up
 * deployment, clears hints when the battle simulates and moves on to the next step when the
 * scenario exits. Once no footmen remain to place, Execute swaps the finger-tap hint for a
 * start-button arrow and message. Exit unsubscribes and removes the finger-tap hint.
 */
using UnityEngine;

public class Step9_AttackPlayerState : TutorialStateBase
{
	private FingerTap fingerTapObject;
	private TutorialArrow startButtonArrowUI;
	private bool battleStartButtonHighlighted;

	public Step9_AttackPlayerState()
	{
	}

	public Resource footmanResource
	{
		get
		{
			return PrefabReference.GetReference<Resource>("Resource/Footman");
		}
	}

	public int remainingUnitsToDeploy
	{
		get
		{
			// A unit being dragged counts as still remaining, so a count of 0 while dragging gives
			// 1 and the start button waits until the unit is dropped.
			int count = UnityEngine.Mathf.RoundToInt(footmanResource.availableToPlaceCount);

			if (scenario.isDraggingUnit)
			{
				count++;
			}

			return count;
		}
	}

	public override void Enter()
	{
		UnityEngine.Debug.Log("Enter Step9_AttackPlayer");
		tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialDeployTroopsPlayerAttack"), true);
		Rendering.Show(RegisteredGameobjects.GetGameObjectByName(RegisteredGameObjectNames.TopResourcesUI).transform);
	}
	
	public override void Exit()
	{
		UnityEngine.Debug.Log("Exit Step9_AttackPlayer");

		if (scenario != null)
		{
			scenario.OnScenarioStateChange -= OnScenarioStateChanged;
		}
		
		if (fingerTapObject != null)
		{
			Prefab.Destroy(fingerTapObject.gameObject);
		}
	}
	
	public override void Execute()
	{
		if (scenario == null)
		{
			// HACK: use activeScenario directly because scenario might not be set up yet

			if (Scenario.activeScenario != null)
			{
				scenario = Scenario.activeScenario;
				scenario.OnScenarioStateChange += OnScenarioStateChanged;
				
				// fake enter battle
				OnScenarioStateChanged();
			}

			// Returns even after attaching, so the deployment check first runs on the next
			// Execute.
			return;
		}

		// show battle start button when all units have been placed
		if (remainingUnitsToDeploy == 0 && !battleStartButtonHighlighted)
		{
			HighlightBattleStartButton();
		}
	}

	private void OnScenarioStateChanged()
	{
		switch(scenario.state)
		{		
			case ScenarioState.BattlePrep:
				scenario.currentCommonUI.HideBottomUIButtons();
				scenario.currentCommonUI.unitSourceManager.Show();
				scenario.currentCommonBaseComponents.battleCameraDrag.GetComponent<UIDragPinchZoomCamera>().enabled = true;			
				HighlightTroopsToDeploy();
				break;
				
			case ScenarioState.Simulating:
				// The arrow is null if the simulation starts before every unit has been placed.
				if (startButtonArrowUI != null)
				{
					Prefab.Destroy(startButtonArrowUI.gameObject);
				}

				StatsManager.OnTutorialStartPlayerAttack();
				tutorialManager.HideTutorialMessage();
				break;
				
			case ScenarioState.Exiting:						
				State = TutorialState.Step10_PnAndNicknamePrompt;						
				break;
				
			case ScenarioState.LoadingError:
				SyncingDialog.OnSyncError(null);
				break;
		}
	}

	private void HighlightTroopsToDeploy()
	{		
		fingerTapObject = PrefabReference.GetInstance<FingerTap>("Tutorial/FingerTap", tutorialManager.uiRootTransform);
	}

	private void HighlightBattleStartButton()
	{
		if (fingerTapObject != null)
		{
			Prefab.Destroy(fingerTapObject.gameObject);
			// Cleared so that Exit does not destroy the same object a second time.
			fingerTapObject = null;
		}

		// show and hide buttons as needed
		scenario.currentCommonUI.ShowBottomUIButtons();
		Rendering.Hide(scenario.currentCommonUI.optionsButton.transform);
		Rendering.Hide(scenario.currentCommonUI.armyButton.transform);
		Rendering.Hide(scenario.currentCommonUI.mapButton.transform);
		Rendering.Show(scenario.currentCommonUI.startButton.transform);

		tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialStartPlayerAttack"), true);

		battleStartButtonHighlighted = true;

		startButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/StartBattleButtonHighlight", tutorialManager.uiRootTransform);	
	}
}
