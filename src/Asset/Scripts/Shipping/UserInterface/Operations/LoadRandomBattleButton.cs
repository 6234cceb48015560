/*
 * Starts a random enemy-base battle when clicked, but only once the tutorial is done and enough
 * gold covers the matchmaking cost. Gold is checked on click but deducted only in the
 * scenario-loaded callback, after an enemy was found and loading did not fail, so a failed load
 * costs nothing.
 */
using UnityEngine;

public class LoadRandomBattleButton : MonoBehaviour
{
    public ResourceBundleBase matchmakingCost = new ResourceBundleBase();
    
    public UILabel costDisplayLabel; // Optional label to indicate cost
    public Transform errorDisplayRoot; // If specified, will be used as the parent for error message text
    
    public int MatchmakingGoldCost {
        get {
            // Floors the bundle's value, so a cost of 2.7 counts as 2 gold.
            return Mathf.FloorToInt((float)matchmakingCost.currentValue);
        }
    }

    /// <summary>
    /// Runs on every enable, so the label picks up the current cost each time the button appears.
    /// </summary>
    void OnEnable()
    {
        // show the matchmaking cost on the label
        if (costDisplayLabel != null) {
            costDisplayLabel.text = MatchmakingGoldCost.ToString();
        }
    }
    
    private void OnClick()
    {
        if (!TutorialManager.HasCompletedTutorial) {
            return;
        }
        
        var goldResource = PrefabReference.GetReference<Resource>("Resource/Gold");
        if (goldResource.availableCount < MatchmakingGoldCost) {
            // fail
            int goldNeeded = MatchmakingGoldCost - Mathf.FloorToInt((float)goldResource.availableCount);
            Rendering.ShowFadingText("Need " + goldNeeded + " more gold", errorDisplayRoot, transform);
            return;
        }
        
        // optional - close our window if there was one
        var window = NGUITools.FindInParents<UIDialog>(gameObject);
        if (window != null) {
            window.Close();
        }
        
        ScenarioFactory.CreateScenario(
            new ScenarioInitOptions() { 
                type = ScenarioType.RandomEnemyBase, 
                showImmediately = true, 
                onScenarioLoaded = OnScenarioLoaded });
    }
    
    void OnScenarioLoaded(Scenario scenario)
    {
        // deduct resource cost
        if (scenario.enemyUser != null && scenario.state != ScenarioState.LoadingError) {
            var goldResource = PrefabReference.GetReference<Resource>("Resource/Gold");
            // The cost is read again here, not carried over from the click-time check.
            goldResource.availableCount -= MatchmakingGoldCost;
        }
    }
}
