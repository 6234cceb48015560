using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Crafts waiting their turn; each completes once its duration has passed in game time.
public class CraftQueue : MonoBehaviour
{
	public double currentTimeRemaining;
	public MessageQueue errorQueue;

	[HideInInspector]
	public List<Craft> crafts = new List<Craft>();

	bool _isRunning;

	public void AddCraft(Craft craft)
	{
		if (crafts.Count == 0)
		{
			currentTimeRemaining = craft.craftDuration.currentValue;
		}
		crafts.Add(craft);
		if (!_isRunning)
		{
			_isRunning = true;
			CoroutineManager.Spawn(RunQueue());
		}
	}

	IEnumerator RunQueue()
	{
		while (crafts.Count > 0)
		{
			yield return null;
			currentTimeRemaining -= Time.deltaTime;
			while (crafts.Count > 0 && currentTimeRemaining <= 0)
			{
				CompleteFirst();
			}
		}
		_isRunning = false;
	}

	void CompleteFirst()
	{
		Craft craft = crafts[0];
		crafts.RemoveAt(0);
		craft.CompleteCraft();
		if (crafts.Count > 0)
		{
			currentTimeRemaining = crafts[0].craftDuration.currentValue;
		}
	}

	// queues again, already paid, what the saved game holds as crafting of these crafts' outputs
	public void QueueSavedCrafts(CraftList craftList)
	{
		foreach (Craft craft in craftList.crafts)
		{
			for (double count = craft.outputs[0].resource.craftingCount; count > 0; count -= craft.outputs[0].currentValue)
			{
				craft.craftQueue = this;
				AddCraft(craft);
			}
		}
	}

	// finishes every queued craft at once
	public void CompleteAll()
	{
		while (crafts.Count > 0)
		{
			CompleteFirst();
		}
		currentTimeRemaining = 0;
	}
}
