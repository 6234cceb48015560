/// <summary>
/// Which of a resource's counts a bundle reads as its variable.
/// </summary>
public enum ResourceCount
{
	Available,
	Placed,
	Crafting,
	TotalOwned
}
