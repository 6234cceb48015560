using UnityEngine;

// Finishes its queue's crafts at once for one speedup.
public class SpeedupButton : MonoBehaviour
{
	public CraftQueue craftQueue;
	public Resource speedupResource;

	void OnClick()
	{
		if (craftQueue.crafts.Count == 0)
		{
			return;
		}
		if (speedupResource.availableCount < 1)
		{
			craftQueue.errorQueue.AddString("You have no speedups left!");
			return;
		}
		speedupResource.availableCount -= 1;
		craftQueue.CompleteAll();
	}
}
