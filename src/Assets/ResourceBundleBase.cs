/*
 * Computes an amount from the chosen count of linearVar. When manualProgression has entries it is
 * a table indexed by that count; otherwise the amount is constant plus linearConst times the
 * count.
 */
using UnityEngine;

[System.Serializable]
public class ResourceBundleBase
{
	public double constant;
	public double linearConst;
	public ResourceBase linearVar;
	public ResourceCount linearCount;
	public float[] manualProgression = new float[0];

	public double currentValue
	{
		get
		{
			// Without linearVar the count stays 0, giving constant or the first table entry.
			double n = 0;
			if (linearVar != null)
			{
				switch (linearCount)
				{
					case ResourceCount.Available:
						n = linearVar.availableCount;
						break;
					case ResourceCount.Placed:
						n = linearVar.placedCount;
						break;
					case ResourceCount.Crafting:
						n = linearVar.craftingCount;
						break;
					case ResourceCount.TotalOwned:
						n = linearVar.totalOwnedCount;
						break;
				}
			}

			if (manualProgression != null && manualProgression.Length > 0)
			{
				// The count is truncated and then clamped: with 3 entries, a count of 5.7 reads
				// entry 2 and -1.5 reads entry 0.
				int index = Mathf.Clamp((int)n, 0, manualProgression.Length - 1);
				return manualProgression[index];
			}

			return constant + linearConst * n;
		}
	}
}
