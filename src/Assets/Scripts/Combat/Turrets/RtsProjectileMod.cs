/*
 * Maps an upgrade Craft to the stat bundle it improves, for example the damage upgrade to
 * baseDamage.
 */
using UnityEngine;

public class RtsProjectileMod : MonoBehaviour
{
	public Craft damageUpgradeCraft;
	public Craft rangeUpgradeCraft;
	public Craft movementSpeedUpgradeCraft;
	public Craft aoeVsFriendliesUpgradeCraft;
	public Craft aoeVsHostilesUpgradeCraft;
	public Craft aoeRangeUpgradeCraft;
		
	public ResourceBundleBase baseDamage = new ResourceBundleBase();
	public ResourceBundleBase baseRange = new ResourceBundleBase();
	public ResourceBundleBase movementSpeed = new ResourceBundleBase();
	public ResourceBundleBase aoeVsFriendlies = new ResourceBundleBase();
	public ResourceBundleBase aoeVsHostiles = new ResourceBundleBase();
	public ResourceBundleBase aoeRange = new ResourceBundleBase();
	
	public ResourceBundleBase GetResourceBundleByCraft(Craft craft)
	{
		// The checks run in order, so if two fields hold the same Craft, the earlier bundle is
		// returned. If a craft field is unassigned, a null argument matches it.
		if(craft == damageUpgradeCraft)
		{
			return baseDamage;
		}
		else if(craft == rangeUpgradeCraft)
		{
			return baseRange;
		}
		else if(craft == movementSpeedUpgradeCraft)
		{
			return movementSpeed;
		}
		else if(craft == aoeVsFriendliesUpgradeCraft)
		{
			return aoeVsFriendlies;
		}
		else if(craft == aoeVsHostilesUpgradeCraft)
		{
			return aoeVsHostiles;
		}
		else if(craft == aoeRangeUpgradeCraft)
		{
			return aoeRange;
		}
		else
		{
			// A Craft that matches no upgrade field gives null, so callers must check for it.
			return null;
		}
	}
}
