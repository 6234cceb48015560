/*
 * Keeps three counts per resource (available, placed, crafting) in a cached persistence store,
 * under keys made from resourceId, an underscore and a suffix. For example, id "wood" gives
 * "wood_", "wood_placed" and "wood_crafting". Reading a key that is missing first writes its
 * default. Each setter raises a changed event with the difference.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Resource : ResourceBase
{
	public string resourceId;
	public PrefabReference prefabReference;
	public ResourceBundleBase initialAmount = new ResourceBundleBase();
	
	#region IResourceAmount
	
	public override double availableCount
	{
		get
		{
			// The available count uses the empty suffix, and its default comes from initialAmount.
			return GetCount(string.Empty, initialAmount.currentValue);
		}
		set
		{
			// The change is read before SetCount, because afterwards the getter would return the
			// new value. For example, stored 5 and set to 8 gives a change of 3.
			double change = value - availableCount;
			SetCount(string.Empty, value);
			triggerChangedEvent(ResourceCount.Available, change);		
		}
	}
	
	public override double placedCount
	{
		get
		{
			return GetCount("placed", 0);
		}
		set
		{
			double change = value - placedCount;
			SetCount("placed", value);
			triggerChangedEvent(ResourceCount.Placed, change);		
		}
	}
	
	public override double craftingCount
	{
		get
		{
			return GetCount("crafting", 0);
		}
		set
		{
			double change = value - craftingCount;
			SetCount("crafting", value);
			triggerChangedEvent(ResourceCount.Crafting, change);		
		}
	}
	
    #endregion
	
	double GetCount(string persistenceSuffix, double initialValue)
	{
        string key = persistenceId + "_" + persistenceSuffix;
		
		if(PersistenceCached.HasKey(key))
		{
			return PersistenceCached.GetDouble(key);
		}
		else
		{
			// Storing the default on the first read lets later reads find the key.
			SetCount(persistenceSuffix, initialValue);
			return initialValue;
		}
	}
	
	void SetCount(string persistenceSuffix, double val)
	{
        string key = persistenceId + "_" + persistenceSuffix;
		PersistenceCached.SetDouble(key, val);
	}
	
	void ResetCount(string persistenceSuffix, double resetToValue)
	{
        string key = persistenceId + "_" + persistenceSuffix;
		
		// Clears both the stored key and its cached copy before writing the default. No changed
		// event is raised.
		Persistence.DeleteKey(key);
		PersistenceCached.ClearCacheKey(key);
		SetCount(persistenceSuffix, resetToValue);
	}
	
	public void ResetAllCounts()
	{
		ResetCount(string.Empty, initialAmount.currentValue);
		ResetCount("placed", 0);
		ResetCount("crafting", 0);
	}
	
    string persistenceId { get { return resourceId; } }
}
