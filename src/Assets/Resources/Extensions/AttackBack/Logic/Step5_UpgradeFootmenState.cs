/*
 * Loads the player's base and leads the player through the footman damage upgrade. Dialogs are
 * detected by polling UIDialogManager's active dialog for its referenceName. Each step in Execute
 * is gated by the flag the previous step sets: army button highlight, ArmyDialog open,
 * ArmyUpgradesDialog open, then a speedup prompt once the forge queue holds a craft. When the
 * FootmanDamageUpgrade resource becomes positive, Execute moves to Step6_UpgradeFarm. Exit
 * destroys every arrow that is still set and closes all open dialogs.
 */
using UnityEngine;

public class Step5_UpgradeFootmenState : TutorialStateBase
{
    private bool isScenarioLoaded;

    // villa elements
    private TutorialArrow armyButtonArrowUI;

    private bool armyDialogOpened;
    private bool isArmyButtonHighlighted;

    private bool armyUpgradesDialogOpened;
    private TutorialArrow upgradesButtonArrowUI;
    private TutorialArrow footmenUpgradeButtonArrowUI;

    private bool isSpeedupHighlighted;
    private TutorialArrow speedupButtonArrowUI;

    public Step5_UpgradeFootmenState()
    {
    }

    public override void Enter()
    {
        Debug.Log("Step5_UpgradeFootmen::Enter");

        SyncingDialog.Hide();

        tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialUpgradeFootmen", "Let's upgrade those footmen"), true);

        // load villa
        scenario = ScenarioFactory.LoadPlayerBase();
        scenario.OnScenarioStateChange += OnScenarioStateChange;
        // The handler is called once by hand, so a state the scenario already holds when Enter
        // subscribes is processed immediately.
        OnScenarioStateChange();

        // remove extension cam movement
        scenario.currentCommonBaseComponents.battleCameraDrag.GetComponent<UIDragPinchZoomCamera>().enabled = false;
    }

    public override void Exit()
    {
        Debug.Log("Step5_UpgradeFootmen::Exit");

        StatsManager.OnTutorialUpgradedFootmen();

        if (armyButtonArrowUI != null)
            Prefab.Destroy(armyButtonArrowUI.gameObject);

        if (upgradesButtonArrowUI != null)
            Prefab.Destroy(upgradesButtonArrowUI.gameObject);

        if (footmenUpgradeButtonArrowUI != null)
            Prefab.Destroy(footmenUpgradeButtonArrowUI.gameObject);

        if (speedupButtonArrowUI != null)
            Prefab.Destroy(speedupButtonArrowUI.gameObject);

        // Loops until no dialog is active, so every dialog that is open at once gets closed, not
        // just the top one.
        while (UIDialogManager.instance.activeDialog != null)
        {
            UIDialogManager.instance.activeDialog.Close();
        }

        scenario.OnScenarioStateChange -= OnScenarioStateChange;
    }

    public override void Execute()
    {
        // isArmyButtonHighlighted is set inside HighlightArmyButton, so the bottom bar is
        // rearranged only once.
        if (isScenarioLoaded && !isArmyButtonHighlighted)
        {
            HighlightArmyButton();
        }

        if (!armyDialogOpened)
        {
            CheckForArmyDialogOpen();
        }

        // The upgrades dialog is only looked for after ArmyDialog has been seen. This keeps the
        // arrows in their intended order.
        if (armyDialogOpened && !armyUpgradesDialogOpened)
        {
            CheckForUpgradesDialogOpen();
        }

        // The speedup prompt appears only while the upgrade is queued in the forge but not yet
        // finished. If the upgrade completes before the prompt appears, the prompt is skipped.
        if (armyUpgradesDialogOpened && hasStartedDamageUpgrade && !hasFinishedDamageUpgrade && !isSpeedupHighlighted)
        {
            HighlightSpeedupButton();
        }

        // This check has no other gate, so an upgrade that is already owned ends the step on the
        // first Execute call.
        if (hasFinishedDamageUpgrade)
        {
            State = TutorialState.Step6_UpgradeFarm;
        }
    }

    private void OnScenarioStateChange()
    {
        Debug.Log("Scenario state changed! -- " + scenario.state);
        switch (scenario.state)
        {
            case ScenarioState.BattlePrep:
                isScenarioLoaded = true;
                break;
            case ScenarioState.LoadingError:
                // A loading error is passed to SyncingDialog with no error object.
                SyncingDialog.OnSyncError(null);
                break;
        }
    }

    private void HighlightArmyButton()
    {
        Debug.Log("Highlighting army button");

        isArmyButtonHighlighted = true;
        scenario.currentCommonUI.ShowBottomUIButtons();
        Rendering.Hide(scenario.currentCommonUI.buildingsButton.transform);
        Rendering.Hide(scenario.currentCommonUI.mapButton.transform);
        Rendering.Hide(scenario.currentCommonUI.optionsButton.transform);
        Rendering.Show(scenario.currentCommonUI.lowerButtonBackground.transform);
        Rendering.Show(scenario.currentCommonUI.armyButton.transform);
        armyButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/ArmyButtonHighlight", tutorialManager.uiRootTransform);
    }

    private void CheckForArmyDialogOpen()
    {
        // The army button's collider is switched off once the dialog is seen, so the dialog cannot
        // be reopened. The close buttons inside the dialog are hidden, which keeps the player
        // inside the sequence.
        if (UIDialogManager.instance.IsShowingDialog && UIDialogManager.instance.activeDialog.referenceName == "ArmyDialog")
        {
            armyDialogOpened = true;

            // disable army button
            scenario.currentCommonUI.armyButton.collider.enabled = false;

            // highlight upgrades button
            HighlightUpgradesButton();

            // hide some elements from the dialog
            ButtonCloseDialog[] elements = UIDialogManager.instance.activeDialog.GetComponentsInChildren<ButtonCloseDialog>();
            foreach (ButtonCloseDialog element in elements)
            {
                Rendering.Hide(element.transform);
            }
        }
    }

    private void CheckForUpgradesDialogOpen()
    {
        // The same close-button hiding as for ArmyDialog, applied to the upgrades dialog that is
        // now active.
        if (UIDialogManager.instance.IsShowingDialog && UIDialogManager.instance.activeDialog.referenceName == "ArmyUpgradesDialog")
        {
            armyUpgradesDialogOpened = true;

            // highlight unit upgrade button
            HighlightFootmenUpgradeButton();

            // hide some elements from the dialog
            ButtonCloseDialog[] elements = UIDialogManager.instance.activeDialog.GetComponentsInChildren<ButtonCloseDialog>();
            foreach (ButtonCloseDialog element in elements)
            {
                Rendering.Hide(element.transform);
            }
        }
    }

    private void HighlightUpgradesButton()
    {
        if (armyButtonArrowUI != null)
        {
            Prefab.Destroy(armyButtonArrowUI.gameObject);
        }

        upgradesButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/UpgradesButtonHighlight", tutorialManager.uiRootTransform);
    }

    private void HighlightFootmenUpgradeButton()
    {
        if (upgradesButtonArrowUI != null)
            Prefab.Destroy(upgradesButtonArrowUI.gameObject);

        footmenUpgradeButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/UpgradeFootmenHighlight", tutorialManager.uiRootTransform);
    }

    private void HighlightSpeedupButton()
    {
        if (footmenUpgradeButtonArrowUI != null)
            Prefab.Destroy(footmenUpgradeButtonArrowUI.gameObject);

        tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialSpeedupFootmenUpgrade"), true);

        isSpeedupHighlighted = true;
        speedupButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/SpeedupButtonHighlight", tutorialManager.uiRootTransform);
    }

    /// <summary>
    /// True as soon as the forge queue holds any craft at all, not just the footman upgrade.
    /// </summary>
    protected bool hasStartedDamageUpgrade
    {
        get
        {
            CraftQueue forgeQueue = PrefabReference.GetReference<CraftQueue>("Crafts/Queues/Forge");
            return forgeQueue.crafts.Count > 0;
        }
    }

    /// <summary>
    /// Counts the upgrade as done as soon as any FootmanDamageUpgrade is available.
    /// </summary>
    protected bool hasFinishedDamageUpgrade
    {
        get
        {
            Resource footmanDamageResource = PrefabReference.GetReference<Resource>("Resource/FootmanDamageUpgrade");
            return footmanDamageResource.availableCount > 0;
        }
    }
}
