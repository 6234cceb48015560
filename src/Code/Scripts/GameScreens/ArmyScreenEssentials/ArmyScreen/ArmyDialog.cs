/*
 * Start hands the error queue to the shared craft queue. It then adds one row per craft under
 * grid, named by craft id and given that craft and the queue.
 */
using UnityEngine;

// Lists the army's crafts, each as an ArmyCraftDisplayItem row.
public class ArmyDialog : UIDialog
{
	public CraftList craftList;
	public CraftQueue craftQueue;
	public ArmyCraftDisplayItem rowPrefab;
	public Transform grid;
	public MessageQueue errorQueue;

	void Start()
	{
		craftQueue.errorQueue = errorQueue;
		foreach (Craft craft in craftList.crafts)
		{
			ArmyCraftDisplayItem row = Prefab.AddChild<ArmyCraftDisplayItem>(rowPrefab, grid);
			row.name = craft.craftId;
			row.craft = craft;
			row.craftQueue = craftQueue;
		}
	}
}
