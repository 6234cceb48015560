/*
 * Has the player fill the food supply with footmen, then spend a speedup on their training. Enter
 * scans the loaded scenario and subscribes to changes of the Speedup resource. Execute highlights
 * the army button, records the ArmyDialog when it opens, and keeps its close button, scroll panel
 * and info buttons disabled. It compares the food supply with the footmen owned to choose between
 * a train prompt and a speedup prompt. The step is considered finished when the speedup counts as
 * spent, and after more than one second it moves to Step8_ViewMap. Exit re-enables the dialog's
 * controls before closing it.
 */
using UnityEngine;

public class Step7_TrainUpgradedTroopsState : TutorialStateBase
{
    private bool armyDialogOpened;
    private bool armyDialogButtonShown;
    /// <summary>
    /// Captured from UIDialogManager when ArmyDialog is first seen. It is read only through
    /// armyDialog.
    /// </summary>
    private UIDialog openedArmyDialog;

    // villa elements
    private TutorialArrow armyButtonArrowUI;
    private TutorialArrow footmanTrainArrowUI;
    private TutorialArrow speedupArrowUI;

    /// <summary>
    /// -1 means the speedup has not been spent. Otherwise this holds Time.realtimeSinceStartup, in
    /// seconds, at the moment of spending.
    /// </summary>
    private float speedupSpentTime = -1;

    public Step7_TrainUpgradedTroopsState()
	{
	}

    public override void Enter()
	{
        Debug.Log("Enter Step7_TrainUpgradedTroopsState");

        armyDialogOpened = false;
        armyDialogButtonShown = false;
        speedupSpentTime = -1;

        // scan scenario
        RtsPlacedCountScan.ScanScenario(scenario);

        tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialTrainUpgradedTroops"), true);

        speedupResource.OnResourceChanged += OnSpeedupResourceValueChanged;
    }

    public override void Exit()
    {
        Debug.Log("Exit Step7_TrainUpgradedTroopsState");

        StatsManager.OnTutorialTrainedUpgradedFootmen();

        if (armyButtonArrowUI != null)
            Prefab.Destroy(armyButtonArrowUI.gameObject);

        if (footmanTrainArrowUI != null)
            Prefab.Destroy(footmanTrainArrowUI.gameObject);

        if (speedupArrowUI != null)
            Prefab.Destroy(speedupArrowUI.gameObject);

        // The controls are restored first, because Disable runs on every Execute and the dialog
        // would otherwise close with its buttons still off.
        if (armyDialog != null)
        {
            EnableArmyDialogButtons();
            armyDialog.Close();
        }

        speedupResource.OnResourceChanged -= OnSpeedupResourceValueChanged;
    }

    public override void Execute()
    {
        if (!armyDialogOpened)
        {
            CheckForArmyDialogOpen();
        }

        // Runs on the first Execute call whatever the dialog state is. The flag keeps the arrow
        // from being created again.
        if (!armyDialogButtonShown)
        {
            armyDialogButtonShown = true;
            HighlightArmyDialogButton();
        }

        if (armyDialogOpened)
        {
            // Reapplied on every call while the dialog is open, not just once.
            DisableArmyDialogButtons();

            if (footmenLeftToTrain > 0)
            {
                DisableSpeedupButtons();

                // The train arrow appears only while no footman has been trained yet. Example:
                // supply 5 and 0 owned gives 5 left, which equals 5, so the arrow is shown. After
                // one is trained, 4 ≠ 5, and the existing arrow stays until the else branch
                // destroys it.
                if (footmenLeftToTrain == totalFoodSupply && footmanTrainArrowUI == null)
                {
                    HighlightFootmanTrainButton();
                }

                string message = Locale.GetString("tutorialTrainMoreTroops");
                message = message.Replace("{amount}", footmenLeftToTrain.ToString());
                // Fills the placeholders by plain text replacement. With 1 left, {amount} becomes
                // "1" and {s} becomes empty; with 3 left, they become "3" and "s".
                message = message.Replace("{s}", (footmenLeftToTrain == 1 ? string.Empty : "s"));
                // The second argument is true only until the first footman is trained.
                tutorialManager.ShowTutorialMessage(message, footmenLeftToTrain == totalFoodSupply);
            }
            else
            {
                // Reached when zero or fewer footmen are left, meaning the owned count has met or
                // passed the food supply.
                DestroyFootmanTrainButtonHighlight();

                if (speedupArrowUI == null)
                {
                    tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialUseSpeedup"), true);
                    HighlightSpeedupButton();
                }
            }
        }

        if (hasSpeedupBeenSpent)
        {
            if (speedupArrowUI != null)
            {
                DestroySpeedupButtonHighlight();
            }

            // A delay of just over one second between spending the speedup and moving on to the
            // map step.
            if (timeSinceSpeedupSpent > 1)
            {
                State = TutorialState.Step8_ViewMap;
            }
        }
        else
        {
            // if these conditions are true, then assume that the speedup was spent
            // but the resource change event never fired
            if (footmenTrainingInQueue == 0 && footmenLeftToTrain == 0)
            {
                OnSpeedupSpent();
            }
        }
    }

    private void CheckForArmyDialogOpen()
    {
        if (UIDialogManager.instance.IsShowingDialog && UIDialogManager.instance.activeDialog.referenceName == "ArmyDialog")
        {
            armyDialogOpened = true;
            openedArmyDialog = UIDialogManager.instance.activeDialog;
            DisableArmyDialogButtons();
        }
    }

    private Resource footmanResource
    {
        get
        {
            return PrefabReference.GetReference<Resource>("Resource/Footman");
        }
    }

    private int footmenTrainingInQueue
    {
        get
        {
            CraftQueue queue = PrefabReference.GetReference<CraftQueue>("Crafts/Queues/Units");
            return queue.crafts.Count;
        }
    }

    /// <summary>
    /// The food supply is taken as the number of footmen to train, rounded to an int.
    /// </summary>
    private int totalFoodSupply
    {
        get
        {
            return Mathf.RoundToInt((float)PrefabReference.GetReference<ResourceComplex>("Resource/FoodProduced").availableCount);
        }
    }

    private int totalFootmen
    {
        get
        {
            return Mathf.RoundToInt((float)footmanResource.totalOwnedCount);
        }
    }

    /// <summary>
    /// Can be negative if more footmen are owned than the supply allows. Execute treats that the
    /// same as 0.
    /// </summary>
    private int footmenLeftToTrain
    {
        get
        {
            return totalFoodSupply - totalFootmen;
        }
    }

    private bool hasSpeedupBeenSpent
    {
        get
        {
            return speedupSpentTime > 0;
        }
    }

    private float timeSinceSpeedupSpent
    {
        get
        {
            return Time.realtimeSinceStartup - speedupSpentTime;
        }
    }

    private UIDialog armyDialog
    {
        get
        {
            // Returns null until ArmyDialog has been seen. This makes the Enable and Disable
            // helpers do nothing before then.
            if (armyDialogOpened)
            {
                return openedArmyDialog;
            }
            return null;
        }
    }

    private Resource speedupResource
    {
        get
        {
            return PrefabReference.GetReference<Resource>("Resource/Speedup");
        }
    }

    private void HighlightArmyDialogButton()
    {
        scenario.currentCommonUI.ShowBottomUIButtons();
        Rendering.Hide(scenario.currentCommonUI.buildingsButton.transform);
        Rendering.Hide(scenario.currentCommonUI.mapButton.transform);
        Rendering.Hide(scenario.currentCommonUI.optionsButton.transform);
        Rendering.Show(scenario.currentCommonUI.lowerButtonBackground.transform);
        Rendering.Show(scenario.currentCommonUI.armyButton.transform);

        armyButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/ArmyButtonHighlight", tutorialManager.uiRootTransform);
    }

    private void HighlightFootmanTrainButton()
    {
        DestroyFootmanTrainButtonHighlight();
        footmanTrainArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/FootmanTrainButtonHighlight", tutorialManager.uiRootTransform);
    }

    private void DestroyFootmanTrainButtonHighlight()
    {
        if (footmanTrainArrowUI != null)
        {
            Prefab.Destroy(footmanTrainArrowUI.gameObject);
            footmanTrainArrowUI = null;
        }
    }

    private void DestroySpeedupButtonHighlight()
    {
        if (speedupArrowUI != null)
        {
            Prefab.Destroy(speedupArrowUI.gameObject);
            speedupArrowUI = null;
        }
    }

    /// <summary>
    /// The speedup buttons are turned on again together with the arrow, because the train phase
    /// keeps them disabled.
    /// </summary>
    private void HighlightSpeedupButton()
    {
        DestroySpeedupButtonHighlight();
        EnableSpeedupButtons();
        speedupArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/SpeedupButtonHighlight", tutorialManager.uiRootTransform);
    }

    private void EnableSpeedupButtons()
    {
        if (armyDialog == null)
        {
            return;
        }

        SpeedupButton[] buttons = armyDialog.GetComponentsInChildren<SpeedupButton>();
        foreach (SpeedupButton button in buttons)
        {
            button.collider.enabled = true;
        }
    }

    private void DisableSpeedupButtons()
    {
        if (armyDialog == null)
        {
            return;
        }

        SpeedupButton[] buttons = armyDialog.GetComponentsInChildren<SpeedupButton>();
        foreach (SpeedupButton button in buttons)
        {
            button.collider.enabled = false;
        }
    }

    private void OnSpeedupSpent()
    {
        Debug.Log("Speedup spent!");
        DestroySpeedupButtonHighlight();
        speedupSpentTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Any change to the Speedup resource, in any count and in either direction, is treated as
    /// spending the speedup.
    /// </summary>
    private void OnSpeedupResourceValueChanged(ResourceBase changedResource, ResourceCount countThatChanged, double valDiff)
    {
        OnSpeedupSpent();
    }

    private void DisableArmyDialogButtons()
    {
        if (armyDialog == null)
        {
            return;
        }

        // The army button is locked so the dialog cannot be reopened while the tutorial controls
        // it.
        scenario.currentCommonUI.armyButton.collider.enabled = false;

        // hide close button
        Rendering.Hide(armyDialog.GetComponentInChildren<ButtonCloseDialog>().transform);

        // make the scroll view buttons unusable
        armyDialog.GetComponentInChildren<UIDraggablePanel>().enabled = false;
        // Passing true also collects info buttons on inactive children, so entries in the scroll
        // view are covered too.
        UIButtonShowInfoDialog[] buttons = armyDialog.GetComponentsInChildren<UIButtonShowInfoDialog>(true);
        foreach (UIButtonShowInfoDialog button in buttons)
        {
            button.collider.enabled = false;
        }
    }

    private void EnableArmyDialogButtons()
    {
        if (armyDialog == null)
        {
            return;
        }

        // Reverses every setting made by DisableArmyDialogButtons.
        scenario.currentCommonUI.armyButton.collider.enabled = true;
        Rendering.Show(armyDialog.GetComponentInChildren<ButtonCloseDialog>().transform);
        armyDialog.GetComponentInChildren<UIDraggablePanel>().enabled = true;
        UIButtonShowInfoDialog[] buttons = armyDialog.GetComponentsInChildren<UIButtonShowInfoDialog>(true);
        foreach (UIButtonShowInfoDialog button in buttons)
        {
            button.collider.enabled = true;
        }
    }
}
