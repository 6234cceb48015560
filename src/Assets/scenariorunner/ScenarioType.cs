/// <summary>
/// SpecificEnemyBase sends ownerId to the enemy lookup; RandomEnemyBase sends an empty id.
/// </summary>
public enum ScenarioType
{
	RandomEnemyBase,
	SpecificEnemyBase
}
