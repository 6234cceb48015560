/*
 * Runs one tutorial step that has the player open the map and then click an enemy on it. Enter
 * shows an arrow on the map button, locks the other bottom buttons and subscribes to scenario
 * state changes. Each Execute call checks whether the map dialog now shows an enemy button and,
 * once, swaps to an arrow on that enemy. The state moves to the attack step when the scenario
 * starts exiting, and Exit unsubscribes and destroys any arrows.
 */
using UnityEngine;

public class Step8_ViewMapState : TutorialStateBase
{
	private TutorialArrow mapButtonArrowUI;
	private TutorialArrow mapEnemyHighlightArrowUI;
	/// <summary>
	/// Set once the enemy arrow is placed, so Execute's check calls HighlightMapEnemy only one
	/// time.
	/// </summary>
	private bool isMapEnemyHighlighted;

	public Step8_ViewMapState()
	{
	}

	/**
	 * TutorialStateBase implementation
	 */
	public override void Enter()
	{
		UnityEngine.Debug.Log("Enter Step8_ViewMap");
		HighlightMapButton();
		scenario.OnScenarioStateChange += OnScenarioStateChanged;
	}

	public override void Exit()
	{
		UnityEngine.Debug.Log("Exit Step8_ViewMap");
		StatsManager.OnTutorialMapPlayerClick();

		if (scenario != null)
		{
			scenario.OnScenarioStateChange -= OnScenarioStateChanged;
		}

		if (mapEnemyHighlightArrowUI != null)
		{
			Prefab.Destroy(mapEnemyHighlightArrowUI.gameObject);
		}
		
		if (mapButtonArrowUI != null)
		{
			Prefab.Destroy(mapButtonArrowUI.gameObject);
		}
	}

	public override void Execute()
	{
		// The && order means the scene-wide search for an enemy button runs only while the map is
		// open and no enemy is highlighted yet.
		if (isMapDialogOpen && !isMapEnemyHighlighted && Object.FindObjectOfType(typeof(MapEnemyButtonUI)) != null)
		{
			HighlightMapEnemy();
		}
	}
	
	/**
	 * Scenario state changed handler
	 */
	private void OnScenarioStateChanged()
	{
		UnityEngine.Debug.Log("Step8::ScenarioStateChanged -- " + scenario.state);

		switch (scenario.state)
		{
			// Only Exiting is handled; every other state leaves this step running.
			case ScenarioState.Exiting:
				State = TutorialState.Step9_AttackPlayer;
				break;
		}
	}
	
	/**
	 * Is the map dialog shown?
	 */
	private bool isMapDialogOpen
	{
		get
		{
			// IsShowingDialog is checked first, so activeDialog is read only while a dialog is
			// shown.
			return UIDialogManager.instance.IsShowingDialog && UIDialogManager.instance.activeDialog.referenceName == "MapDialog";
		}
	}
	
	/**
	 * Highlight the button that opens the map view
	 */
	private void HighlightMapButton()
	{
		tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialBringUpMap"), true);

		scenario.currentCommonUI.ShowBottomUIButtons();
		// The map button is left enabled, so it is the only one of these four bottom buttons the
		// player can press.
		scenario.currentCommonUI.armyButton.GetComponent<Collider>().enabled = false;
		scenario.currentCommonUI.buildingsButton.GetComponent<Collider>().enabled = false;
		scenario.currentCommonUI.optionsButton.GetComponent<Collider>().enabled = false;

		mapButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/MapButtonHighlight", tutorialManager.uiRootTransform);
	}
	
	/**
	 * Highlight the enemy in the map view
	 */
	private void HighlightMapEnemy()
	{		
		if (mapButtonArrowUI != null)
		{
			Prefab.Destroy(mapButtonArrowUI.gameObject);
		}
		
		isMapEnemyHighlighted = true;
		// Locks the map button once the enemy is highlighted.
		scenario.currentCommonUI.mapButton.GetComponent<Collider>().enabled = false;

		tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialClickMapEnemy"), true);
		
		MapEnemyButtonUI mapEnemy = (MapEnemyButtonUI)Object.FindObjectOfType(typeof(MapEnemyButtonUI));
		if (mapEnemy != null)
		{
			mapEnemyHighlightArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/BouncingArrowNoAnchor", mapEnemy.transform);
			mapEnemyHighlightArrowUI.transform.localScale = new Vector3(1f, 1f, 1f);
			// Local position is relative to the enemy button, because the arrow is parented to it.
			mapEnemyHighlightArrowUI.transform.localPosition = new Vector3(3f, 45f, -5f);
		}
		
		// hide close button
		ButtonCloseDialog[] closeButtons = UIDialogManager.instance.activeDialog.GetComponentsInChildren<ButtonCloseDialog>();
		foreach (ButtonCloseDialog closeButton in closeButtons)
		{
			Rendering.Hide(closeButton.transform);
		}
	}
}
