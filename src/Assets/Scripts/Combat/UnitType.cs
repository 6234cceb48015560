/// <summary>
/// Unit types; each type also names a resource at "Resource/" plus its name.
/// </summary>
public enum UnitType
{
	Footman,
	ArcherTower,
	Farm,
	Castle
}
