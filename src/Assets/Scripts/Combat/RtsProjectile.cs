/*
 * Projectile tuning: damage, range limits, speed, area-of-effect factors and the target cap.
 */
using UnityEngine;

public class RtsProjectile : MonoBehaviour
{
	public float baseDamage;
	public float baseRange;
	public float minRange;
	public float movementSpeed;
	public float aoeRange;
	public float aoeVsFriendlies;
	public float aoeVsHostiles;
	public int aoeMaxTargets;
}
