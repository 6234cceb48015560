/*
 * Pairs an enemy's UserData with a flag recording whether war has started.
 */
using UnityEngine;

public class EnemyData
{
	public bool warStarted;

	public UserData enemyUser;
}
