/*
 * Initialize must run before a click, so that the click opens ArmyUpgradesDialog on top of the
 * open dialog.
 */
using UnityEngine;

// Opens the upgrades dialog of a craft.
public class ArmyUpgradeButton : ButtonShowDialog
{
	[HideInInspector]
	public Craft craft;
	[HideInInspector]
	public CraftQueue craftQueue;

	public void Initialize()
	{
		dialogShowOptions.referenceName = "ArmyUpgradesDialog";
		dialogShowOptions.mode = ShowDialogMode.ShowOnTop;
	}

	public override void OnClick()
	{
		// This sets dialog, which the cast below reads.
		base.OnClick();
		((ArmyUpgradesDialog)dialog).craft = craft;
	}
}
