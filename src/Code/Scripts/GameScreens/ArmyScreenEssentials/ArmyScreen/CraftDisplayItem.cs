/*
 * Initialize writes the name and hands the craft and queue to the craft button and, if there is
 * one, to the info button. Update does nothing until then. After that, each frame it rewrites the
 * count and cost labels from the craft's current values, so they follow crafting progress and cost
 * changes.
 */
using UnityEngine;

// A row showing a craft: its output and count, its cost, and the button that starts it.
public class CraftDisplayItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel countLabel;
	public UILabel costLabel;
	public CraftButton craftButton;
	public UIButtonShowInfoDialog infoButton;
	public bool initializeOnStart = true;

	[HideInInspector]
	public Craft craft;
	[HideInInspector]
	public CraftQueue craftQueue;

	#region Members
	protected bool _isInitialized;
	#endregion

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (_isInitialized)
		{
			ResourceBase output = craft.outputs[0].resource;
			// The suffix appears only while some output is being crafted. For example, if the
			// values display as 12 and 3, the label reads "12 (+3)"; with nothing crafting it
			// reads "12".
			countLabel.text = output.getDisplayValue() + (output.craftingCount > 0 ? " (+" + output.getDisplayValue(output.craftingCount) + ")" : string.Empty);
			// what the next craft costs
			string cost = string.Empty;
			foreach (ResourceBundle input in craft.inputs)
			{
				// Inputs are joined by ", " with no leading separator, for example "50 A, 10 B".
				cost += (cost.Length > 0 ? ", " : string.Empty) + input.resource.getDisplayValue(input.currentValue) + " " + input.resource.resourceName;
			}
			costLabel.text = cost;
		}
	}

	public virtual void Initialize()
	{
		nameLabel.text = craft.outputs[0].resource.resourceName;
		craftButton.craft = craft;
		craftButton.craftQueue = craftQueue;
		if (infoButton != null)
		{
			infoButton.craft = craft;
		}
		_isInitialized = true;
	}
}
