/*
 * After base.OnClick opens the dialog, the click writes the craft's first output name into the
 * dialog's Title child and its duration and per-input costs into its Body child.
 */
using UnityEngine;

// Shows what a craft makes, costs and takes.
public class UIButtonShowInfoDialog : ButtonShowDialog
{
	[HideInInspector]
	public Craft craft;

	public override void OnClick()
	{
		base.OnClick();

		ResourceBase output = craft.outputs[0].resource;
		// Example: a 30-second craft with one input reads "Takes 30s, costs 50 Wood".
		string info = "Takes " + craft.craftDuration.currentValue + "s";
		foreach (ResourceBundle input in craft.inputs)
		{
			info += ", costs " + input.resource.getDisplayValue(input.currentValue) + " " + input.resource.resourceName;
		}
		dialog.transform.Find("Title").GetComponent<UILabel>().text = output.resourceName;
		dialog.transform.Find("Body").GetComponent<UILabel>().text = info;
	}
}
