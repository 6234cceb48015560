using UnityEngine;

// Finishes its queue's crafts, or the upgrade that its progress display shows, at once for one speedup.
public class SpeedupButton : MonoBehaviour
{
	public CraftQueue craftQueue;
	public ResourceGeneratorProgressDisplay progressDisplay;
	public Resource speedupResource;
	public MessageQueue errorQueue;

	void OnClick()
	{
		bool hasWork = progressDisplay != null ? progressDisplay.resourceGenerator != null : craftQueue.crafts.Count > 0;
		if (!hasWork)
		{
			return;
		}
		if (speedupResource.availableCount < 1)
		{
			errorQueue.AddString("You have no speedups left!");
			return;
		}
		speedupResource.availableCount -= 1;
		if (progressDisplay != null)
		{
			progressDisplay.resourceGenerator.Finish();
		}
		else
		{
			craftQueue.CompleteAll();
		}
	}
}
