/// <summary>
/// The kinds of upgrade; RtsUnit.OnUpgradeComplete acts on six and ignores the rest.
/// </summary>
public enum UpgradeType
{
	Undefined,
	HitPoints,
	Armor,
	AttackDamage,
	ReloadSpeed,
	AttackRange,
	EnemyAoeDamage,
	ProjectileSpeed,
	FoodProduction,
	GeneratorDeliveryCap,
	GeneratorProductionRate,
	Level,
	StorageCapacity
}
