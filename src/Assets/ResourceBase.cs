/*
 * Base for a countable resource: subclasses override the available, placed and crafting counts,
 * which here read 0 and ignore writes. The total, the capacity-limited setter and the display
 * names are built on those counts. Subclasses raise OnResourceChanged through triggerChangedEvent.
 */
using UnityEngine;
using System;

public delegate void ResourceChangedHandler(ResourceBase resource, ResourceCount count, double change);

public class ResourceBase : MonoBehaviour
{
	public string resourceName;
	public string resourceNamePlural;
	public UISprite miniIcon;
	public bool hideFromLootDisplay;

	// the capacity: its resource holds the capacity, its currentValue is 0 when there is none
	public ResourceBundle resourceCap = new ResourceBundle();

	public event ResourceChangedHandler OnResourceChanged;

	public virtual double availableCount
	{
		get { return 0; }
		set { }
	}

	public virtual double placedCount
	{
		get { return 0; }
		set { }
	}

	public virtual double craftingCount
	{
		get { return 0; }
		set { }
	}

	public double totalOwnedCount
	{
		get { return availableCount + craftingCount; }
	}

	// setting it never passes the capacity, nor takes away what is already past it
	public double availableCountCapped
	{
		get { return availableCount; }
		set
		{
			double capacity = resourceCap.currentValue;
			// Capacity 100: available 80 and value 150 gives 100; available 120 and value 130
			// gives 120; available 120 and value 110 gives 110, so a drop is kept. A capacity of 0
			// or less sets the value as given.
			availableCount = capacity > 0 ? Math.Min(value, Math.Max(capacity, availableCount)) : value;
		}
	}

	public float availableToPlaceCount
	{
		get { return (float)(availableCount - placedCount); }
	}

	public string GetResourceNameAuto(double amount)
	{
		// Exactly 1 takes the singular, and so does any amount when no plural is set.
		if (amount == 1 || string.IsNullOrEmpty(resourceNamePlural))
		{
			return resourceName;
		}
		return resourceNamePlural;
	}

	public string getDisplayValue()
	{
		return getDisplayValue(availableCount);
	}

	public string getDisplayValue(double amount)
	{
		// Floors, so 2.9 shows as 2; the number is formatted in the current culture.
		return Math.Floor(amount).ToString();
	}

	protected void triggerChangedEvent(ResourceCount count, double change)
	{
		if (OnResourceChanged != null)
		{
			OnResourceChanged(this, count, change);
		}
	}
}
