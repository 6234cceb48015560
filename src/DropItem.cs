/*
 * Initialize must run after resourceBundle is set; it labels the drop with its amount and name,
 * for example "+25 Metal".
 */
using UnityEngine;

// Loot dropped on the land.
public class DropItem : MonoBehaviour
{
	public UILabel label;

	[HideInInspector]
	public ResourceBundle resourceBundle;

	public void Initialize()
	{
		ResourceBase resource = resourceBundle.resource;
		label.text = "+" + resource.getDisplayValue(resourceBundle.currentValue) + " " + resource.GetResourceNameAuto(resourceBundle.currentValue);
	}
}
