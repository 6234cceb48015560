/*
 * Initialize replaces the children with one label per bundle, showing its floored amount and then
 * its singular or plural name.
 */
using UnityEngine;

// A label for each resource bundle.
public class ResourceListDisplay : MonoBehaviour
{
	[HideInInspector]
	public ResourceBundle[] resources = new ResourceBundle[0];

	public void Initialize()
	{
		transform.DestroyChildrenImmediate();
		foreach (ResourceBundle bundle in resources)
		{
			UILabel label = Prefab.NewComponent<UILabel>(bundle.resource.resourceName, transform);
			label.text = bundle.resource.getDisplayValue(bundle.currentValue) + " " + bundle.resource.GetResourceNameAuto(bundle.currentValue);
		}
	}
}
