using UnityEngine;

public class RtsUnit : MonoBehaviour
{
	public RtsUnitProperties unitProperties;
	public RtsUnitPropertiesMod unitPropertiesMod;
	public RtsProjectile projectile;
	public RtsProjectileMod projectileMod;
	public Resource sourceResource;
	public Craft computerCraftOnDeath;

	[HideInInspector]
	public UnitTeam unitTeam;
	[HideInInspector]
	public Vector2 tileCoordinates;
}
