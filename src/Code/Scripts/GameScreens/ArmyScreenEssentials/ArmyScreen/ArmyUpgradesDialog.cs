/*
 * Start finds the RtsUnit named after the craft's first output. It then adds one row per upgrade
 * craft, wires each row to the shared queue and labels it with that upgrade's projectile bonus.
 */
using UnityEngine;

// Lists a craft's upgrade crafts, each with its button and the stat it adds.
public class ArmyUpgradesDialog : UIDialog
{
	public CraftQueue craftQueue;
	public CraftDisplayItem rowPrefab;
	public Transform grid;
	public MessageQueue errorQueue;

	/// <summary>
	/// This must be set before Start runs; ArmyUpgradeButton sets it right after showing the
	/// dialog.
	/// </summary>
	[HideInInspector]
	public Craft craft;

	void Start()
	{
		craftQueue.errorQueue = errorQueue;
		RtsUnit unit = PrefabReference.GetReference<RtsUnit>("RtsUnit/" + craft.outputs[0].resource.resourceName);
		foreach (Craft upgrade in craft.UpgradeList.crafts)
		{
			CraftDisplayItem row = Prefab.AddChild<CraftDisplayItem>(rowPrefab, grid);
			row.name = upgrade.craftId;
			row.craft = upgrade;
			row.craftQueue = craftQueue;
			row.Initialize();
			ResourceBundleBase stat = unit.projectileMod.GetResourceBundleByCraft(upgrade);
			row.transform.Find("Stat").GetComponent<UILabel>().text = "+" + stat.linearConst;
		}
	}
}
