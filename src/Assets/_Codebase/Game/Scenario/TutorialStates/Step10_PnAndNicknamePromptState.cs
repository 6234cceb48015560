/*
 * Final tutorial step: it waits for the active scenario to reach Victory, resets the starting
 * resources behind an end dialog, then prompts for push notifications and a nickname until the
 * local user has one. Execute binds to the scenario lazily, subscribing to its state changes and
 * replaying the current state once. The hasAwardedResources and nicknamePromptStarted flags make
 * the award and the prompts happen once each. Exit unsubscribes, closes the end dialog and reports
 * the step's elapsed time.
 */
using UnityEngine;

public class Step10_PnAndNicknamePromptState : TutorialStateBase
{
    private UIDialog tutorialEndDialog;
    private bool hasAwardedResources;
    private bool nicknamePromptStarted;
    
    /// <summary>
    /// A non-empty nickname is one of the two conditions that let Execute finish the tutorial.
    /// </summary>
    protected bool hasNickname
    {
        get
        {
            return UserDataManager.instance.localUser.nickname.Length > 0;
        }
    }

    public override void Enter()
    {
        Debug.Log("Enter Step10_PnAndNicknamePromptState");

        tutorialManager.HideTutorialMessage();
    }

    public override void Exit()
    {
        scenario.OnScenarioStateChange -= OnScenarioStateChange;

        if (tutorialEndDialog != null)
            tutorialEndDialog.Close();

        // When we done with tutorial, we report the time that took the player.
        StatsManager.OnTutorialFinished(this.tutorialManager.stateElapsedTime);
    }

    public override void Execute()
    {
        // Until an active scenario exists, nothing else runs. The call that binds still returns
        // early, so the Victory check first happens on the next call.
        if (scenario == null)
        {
            if (Scenario.activeScenario != null)
            {
                scenario = Scenario.activeScenario;
                scenario.OnScenarioStateChange += OnScenarioStateChange;

                // Simulate a state change for the first time.
                OnScenarioStateChange();
            }

            return;
        }

        if (scenario.state == ScenarioState.Victory)
        {
            // The award waits until no dialog is showing.
            if (!hasAwardedResources && !UIDialogManager.instance.IsShowingDialog)
            {
                AwardStartingResources();
            }
        }

        // The prompts need the award to be done and no dialog open, so they follow the end dialog.
        // nicknamePromptStarted stops them from starting again on later calls.
        if (hasAwardedResources && !hasNickname &&
            !nicknamePromptStarted && !UIDialogManager.instance.IsShowingDialog)
        {
            DoPushNotifPrompt();
            DoNicknamePrompt();
        }

        // If the user already has a nickname, the prompts are skipped and the tutorial finishes
        // right after the award.
        if (hasNickname && hasAwardedResources)
        {
            State = TutorialState.TutorialFinished;
        }
    }

    private void OnScenarioStateChange()
    {
        switch (scenario.state)
        {
            case ScenarioState.BattlePrep:
                scenario.currentCommonUI.ShowBottomUIButtons();
                break;

            case ScenarioState.LoadingError:
                SyncingDialog.OnSyncError(null);
                break;
        }
    }

    private void DoPushNotifPrompt()
    {
        PushNotificationManager.instance.OnPushRegistrationComplete += OnPushNotifRegistrationFinished;
        PushNotificationManager.instance.DoRegistration();
    }

    private void OnPushNotifRegistrationFinished()
    {
        // Unsubscribing here means the handler runs once for each registration.
        PushNotificationManager.instance.OnPushRegistrationComplete -= OnPushNotifRegistrationFinished;

        // Consent is inferred from whether a push token was stored.
        bool agreed = UserDataManager.instance.localUser.pnToken.Length > 0;
        StatsManager.OnTutorialPushNotifPrompt(agreed);
    }

    private void DoNicknamePrompt()
    {
        nicknamePromptStarted = true;
        StatsManager.OnTutorialNicknamePrompt();

        NicknameApi api = new NicknameApi();
        api.callback = OnGetNicknameResult;
        api.GetRandomNickname();
    }

    private void OnGetNicknameResult(ApiResponse result)
    {
        // On failure nicknamePromptStarted stays true, so Execute never retries the prompt.
        if (result.success)
        {
            SyncingDialog.Hide();

            var rootGo = UIDialogManager.instance.ShowDialog("NicknamePrompt", ShowDialogMode.QueueIfDialogOpen);
            var nicknamePrompt = rootGo.GetComponent<NicknamePromptUI>();
            // The dialog opens prefilled with the server's random nickname.
            nicknamePrompt.inputNickname = result.dataString;
        }
        else
        {
            SyncingDialog.OnSyncError(null);
        }
    }

    private void AwardStartingResources()
    {
        // The flag is set before any work is done, so the next Execute call cannot award again.
        hasAwardedResources = true;

        tutorialEndDialog = UIDialogManager.instance.ShowDialog("TutorialEndDialog", ShowDialogMode.QueueIfDialogOpen);

        // reset/award starting resources
        UnitType[] unitTypes = (UnitType[])System.Enum.GetValues(typeof(UnitType));
        for (int i = 0; i < unitTypes.Length; i++)
        {
            // Get resource prefab
            var unitType = unitTypes[i];
            // The prefab path comes from the enum name, for example "Resource/Castle". Types
            // without a prefab are skipped.
            var resPrefab = PrefabReference.GetReference<Resource>("Resource/" + unitType.ToString());
            
            // assert exist
            if (resPrefab != null)
            {
                // special casing for Castle, because we don't want to reset that one
                // in the player's pool
                if (unitType != UnitType.Castle)
                {
                    resPrefab.ResetAllCounts();
                }
            }
        }

        // reset/award starting premium coins
        var premiumCoins = PrefabReference.GetReference<Resource>("Resource/RubyFree");
        premiumCoins.ResetAllCounts();

        // Rescan which units are actually placed on map
        RtsPlacedCountScan.ScanScenario(scenario);
        scenario.currentCommonUI.unitSourceManager.Refresh();
    }
}
