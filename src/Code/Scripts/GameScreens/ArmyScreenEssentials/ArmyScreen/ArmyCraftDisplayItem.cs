using UnityEngine;


public class ArmyCraftDisplayItem : CraftDisplayItem
{
	public ArmyUpgradeButton upgradeButton;
	public UISprite upgradeLockIcon;

	#region Members
	/// <summary>
	/// Starts true, so requirements still unmet call no Show; the icon keeps its scene visibility
	/// until they are first met.
	/// </summary>
	protected bool _isShowingUpgradesAsLocked = true;
	#endregion


	#region Properties
	// Boolean
	protected bool hasUpgrades { get { return craft.UpgradeList != null; } }
	#endregion


	#region Event Handlers
	#region Monobehaviour Methods
	public override void Start()
	{
		base.Start();

		// Initial Rendering
		if (this.initializeOnStart)
		{ this.Initialize(); }
	}


	public override void Update()
	{
		base.Update();
		// Polled each frame so the lock clears once requirements become covered.
		if (_isInitialized)
		{
			// Update
			UpdateUpgradesButton();
		}
	}
	#endregion
	#endregion


	#region Methods
	// Initialization Methods
	public override void Initialize()
	{
		base.Initialize();

		// Initialize components
		upgradeButton.craft = craft;
		upgradeButton.craftQueue = craftQueue;
		upgradeButton.Initialize();

		// Hide the upgrade stuff when there is no upgrade available
		if (!hasUpgrades)
		{
			// The lock icon is optional here; every use checks for null.
			if (upgradeLockIcon != null)
			{ Rendering.Hide(upgradeLockIcon.transform); }
			Rendering.Hide(upgradeButton.transform);
		}
		
		// Update the upgrade button
		UpdateUpgradesButton();
	}

	private void UpdateUpgradesButton()
	{
		// Don't try to update anything else if there are no upgrades or if the lockIcon is not allocated to this screen
		if (!hasUpgrades || upgradeLockIcon == null)
		{ return; }

		// Get the unlock criteria for the upgrades
		bool upgradeCriteriaAreCovered = craft.UnlockRequirementsCovered(false);

		// Acts only when the state flips, so Show and Hide run once per change, not every frame.
		if (!_isShowingUpgradesAsLocked && !upgradeCriteriaAreCovered)
		{
			// Lock up the display
			_isShowingUpgradesAsLocked = true;
			ShowUpgradesAsLocked();
		}
		else if (_isShowingUpgradesAsLocked && upgradeCriteriaAreCovered)
		{
			// Unlock the display
			_isShowingUpgradesAsLocked = false;
			ShowUpgradesAsUnlocked();
		}
	}

	private void ShowUpgradesAsLocked()
	{
		Rendering.Show(upgradeLockIcon.transform);
	}

	private void ShowUpgradesAsUnlocked()
	{
		Rendering.Hide(upgradeLockIcon.transform);
	}
	#endregion
}
