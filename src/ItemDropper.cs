/*
 * Counts a dropped resource bundle in the scenario's delta capture and war data when each exists,
 * then spawns an initialized DropItem at the drop position.
 */
using UnityEngine;

public class ItemDropper : MonoBehaviour
{
	public Transform dropParent;
	public DropItem dropItemPrefab;
	public Scenario scenario;
	
	public void DropResourceBundle(RtsUnit unit, ResourceBundle bundle, Vector3 dropPosition)
	{
		if (scenario.currentDeltaCapture != null)
		{
			scenario.currentDeltaCapture.IncrementDelta(bundle.resource, bundle.currentValue);
		}
		if (scenario.warData != null)
		{
			scenario.warData.TrackResourceDrop(unit, bundle.resource, bundle.currentValue);
		}
		// Hidden resources are still counted above; only the visible drop item is skipped.
		if (bundle.resource.hideFromLootDisplay)
		{
			return;
		}
		DropItem dropItem = Prefab.AddChild<DropItem>(dropItemPrefab, dropParent);
		dropItem.transform.position = dropPosition;
		dropItem.resourceBundle = bundle;
		dropItem.Initialize();
	}
}
