/*
 * Collects every amount the player lacks, first over the craft's inputs and then over its
 * requirements. It lists them in a NeedMoreResourcesDialog shown on top of any open dialog.
 */
using UnityEngine;

public class NeedMoreResourcesDialog : UIDialog
{
	public UILabel messageLabel;

	// names what the craft button's craft is missing
	public static void ShowCraftButtonStartDialog(CraftButton craftButton)
	{
		string missing = string.Empty;
		foreach (ResourceBundle bundle in craftButton.craft.inputs)
		{
			AddMissing(bundle, ref missing);
		}
		foreach (ResourceBundle bundle in craftButton.craft.requirements)
		{
			AddMissing(bundle, ref missing);
		}

		NeedMoreResourcesDialog dialog = (NeedMoreResourcesDialog)UIDialogManager.instance.ShowDialog("NeedMoreResourcesDialog", ShowDialogMode.ShowOnTop);
		dialog.messageLabel.text = "You need" + missing;
	}

	static void AddMissing(ResourceBundle bundle, ref string missing)
	{
		// Example: a bundle needing 100 with 60 available lacks 40 and is listed. With 150
		// available the difference is negative and nothing is added.
		double lacking = bundle.currentValue - bundle.resource.availableCount;
		if (lacking > 0)
		{
			missing += (missing.Length > 0 ? "," : string.Empty) + " " + bundle.resource.getDisplayValue(lacking) + " more " + bundle.resource.GetResourceNameAuto(lacking);
		}
	}
}
