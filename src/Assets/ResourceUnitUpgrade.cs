// A resource set by the config and raised by unit upgrades, such as a storage capacity.
public class ResourceUnitUpgrade : ResourceBase
{
	public double constant;

	public override double availableCount
	{
		get { return constant; }
	}
}
