using UnityEngine;

public delegate void ResourceChangedHandler(ResourceBase resource, ResourceCount count, double change);

public class ResourceBase : MonoBehaviour
{
	public string resourceName;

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

	protected void triggerChangedEvent(ResourceCount count, double change)
	{
		if (OnResourceChanged != null)
		{
			OnResourceChanged(this, count, change);
		}
	}
}
