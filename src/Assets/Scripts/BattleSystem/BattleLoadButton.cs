/*
 * Runs a button that opens a battle against a random enemy base, unless another scenario under the
 * scenario root has already been acted upon; in that case it queues an error message instead. Each
 * frame it tints its background red while its own scenario has been acted upon, and back to white
 * otherwise. It clears the cached colors after each change. The root transform is looked up in
 * Awake, so OnClick relies on Awake having run first.
 */
using UnityEngine;

public class BattleLoadButton : UIStandardButton
{
	public MessageQueue errorQueue;
	public UIWidget background;

	private Transform scenarioRoot;
	private Scenario _scenarioInstance;
	private UIMovablePanel _scenarioPanel;
	/// <summary>
	/// Tracks the current tint so Update changes the color only on a state change, not every frame.
	/// </summary>
	private bool _isShowingAsActedUpon = false;


	private void Awake() {
		this.scenarioRoot = RegisteredGameobjects.GetGameObjectByName(RegisteredGameObjectNames.ScenarioRootTransform).transform;
	}


	private void Update() {
		if (!_isShowingAsActedUpon && _scenarioInstance != null && _scenarioInstance.HasBeenActedUpon()) {
			this.background.color = Color.red;
			this._isShowingAsActedUpon = true;
			this.ClearCachedColors();
		} else if (_isShowingAsActedUpon) {
			if (this._scenarioInstance == null || !this._scenarioInstance.HasBeenActedUpon()) {
				this.background.color = Color.white;
				this._isShowingAsActedUpon = false;
				this.ClearCachedColors();
			}
		}
	}


	protected override void OnClick() {
		base.OnClick();
		if (this.HasOtherActiveScenario()) {
			this.errorQueue.AddString("Another battle is in progress!");
			return;
		}

		this.CreateScenario();
	}


	private void CreateScenario() {
		ScenarioInitOptions so = new ScenarioInitOptions {
			type = ScenarioType.RandomEnemyBase,
			fromPanel = this.fromPanel,
			showImmediately = true
		};
		this._scenarioInstance = ScenarioFactory.CreateScenario(so);
	}
	private bool ConnectingTerritoryIsHeld() {
		return true;
	}



	private bool HasOtherActiveScenario() {
		Scenario[] scenariosInScene = scenarioRoot.GetComponentsInChildren<Scenario>();
		foreach (Scenario scenario in scenariosInScene) {
			// The button's own scenario is skipped, so only a different acted-upon scenario blocks
			// a new one.
			if (scenario != this._scenarioInstance && scenario.HasBeenActedUpon()) {
				return true;
			}
		}

		return false;
	}

	private UIMovablePanel fromPanel
	{
		get
		{
			// Resolved on every access from the nearest ancestor panel, so it follows reparenting.
			return NGUITools.FindInParents<UIMovablePanel>(this.gameObject);
		}
	}
}
