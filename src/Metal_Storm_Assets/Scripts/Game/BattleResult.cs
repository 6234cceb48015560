/// <summary>
/// Records a battle's outcome between an owner and an enemy: the units each side lost, per-type
/// loss counts, and for gold, wood and metal both the share stolen and the amount awarded to the
/// enemy.
/// </summary>
public class BattleResult {
	public string ownerId;
	public string enemyId;
	public RtsUnit[] ownerUnitsLost;
	public RtsUnit[] enemyUnitsLost;
	public double goldStolen;
	public double woodStolen;
	public double metalStolen;
	public double goldEnemyAwarded;
	public double woodEnemyAwarded;
	public double metalEnemyAwarded;			// This to remove delta between stolen resources and awarded ones

	public BattleResult() {
	}

	public RtsUnitCounts ownerUnitLostCounts = new RtsUnitCounts();
	public RtsUnitCounts enemyUnitLostCounts = new RtsUnitCounts();

    /// <summary>
    /// Checks ContainsKey first, so a type with no recorded losses yields 0 instead of an indexer
    /// lookup on a missing key.
    /// </summary>
    public int CountOwnerUnitsLostByType(UnitType t) {
        if (!ownerUnitLostCounts.ContainsKey(t))
            return 0;
        return ownerUnitLostCounts[t];
    }

    public int CountEnemyUnitsLostByType(UnitType t) {
        if (!enemyUnitLostCounts.ContainsKey(t))
            return 0;
        return enemyUnitLostCounts[t];
    }
}
