/*
 * Handles the click on a revenge button: it hides the button and destroys the given scenario, then
 * creates a scenario against that scenario's enemy user's base, opened from the same panel, and
 * shows it.
 */
using UnityEngine;

public class RevengeBattleButton : MonoBehaviour
{
	public Scenario scenario;	// agent to retaliate against

	private Scenario _revengeScenario;
	
	private void OnClick()
	{
		Debug.Log("Seeking revenge against player: " + this.scenario.enemyUser.uid);
		Rendering.Hide(this.transform);
		this.scenario.DoDestroy();
		// Runs after DoDestroy and still reads enemyUser and fromPanel from the destroyed
		// scenario.
		this.CreateRevengeScenario();
		this.ShowRevengeScenario();
	}
	
	private void CreateRevengeScenario() {
		Debug.Log("Creating revenge scenario!");
		// generate a new scenario using the prior given options
		ScenarioInitOptions so = new ScenarioInitOptions {
			type = ScenarioType.SpecificEnemyBase,
			ownerId = this.scenario.enemyUser.uid,
			fromPanel = this.scenario.fromPanel
		};
		this._revengeScenario = ScenarioFactory.CreateScenario(so);
	}
	
	private void ShowRevengeScenario() {
		UIMovablePanel newScenarioPanel = this._revengeScenario.GetComponent<UIMovablePanel>();
		// Hides the other panels first, so the new scenario panel is shown on its own.
		newScenarioPanel.ForceHideAllPanels();
		newScenarioPanel.Show();
	}
}
