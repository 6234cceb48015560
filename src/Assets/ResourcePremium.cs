using UnityEngine;

// The premium resource (rubies): the sum of the free and the purchased ones; spending takes the free ones first.
public class ResourcePremium : ResourceBase
{
	public ResourceBase[] resources = new ResourceBase[0];

	public override double availableCount
	{
		get
		{
			double total = 0;
			foreach (ResourceBase resource in resources)
			{
				total += resource.availableCount;
			}
			return total;
		}
		set
		{
			double before = availableCount;
			double change = value - before;
			if (change > 0)
			{
				resources[0].availableCount += change;
			}
			for (int i = 0; i < resources.Length && change < 0; i++)
			{
				double taken = System.Math.Min(resources[i].availableCount, -change);
				resources[i].availableCount -= taken;
				change += taken;
			}
			triggerChangedEvent(ResourceCount.Available, availableCount - before);
		}
	}
}
