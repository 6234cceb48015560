// A resource whose available count is the sum of other resources' bundles (food produced, level curve...).
public class ResourceComplex : ResourceBase
{
	public ResourceBundleBase[] resourcesAdditive = new ResourceBundleBase[0];

	public override double availableCount
	{
		get
		{
			double total = 0;
			foreach (ResourceBundleBase bundle in resourcesAdditive)
			{
				total += bundle.currentValue;
			}
			return total;
		}
	}
}
