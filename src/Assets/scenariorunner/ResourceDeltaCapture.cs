using System.Collections.Generic;

// The resources a scenario has won so far, a bundle each.
public class ResourceDeltaCapture
{
	public List<ResourceBundle> bundles = new List<ResourceBundle>();

	/// <summary>
	/// One bundle per resource. A repeated resource adds to its bundle's constant.
	/// </summary>
	public void IncrementDelta(ResourceBase resource, double amount)
	{
		foreach (ResourceBundle bundle in bundles)
		{
			if (bundle.resource == resource)
			{
				bundle.constant += amount;
				return;
			}
		}
		ResourceBundle added = new ResourceBundle();
		added.resource = resource;
		added.constant = amount;
		bundles.Add(added);
	}
}
