/*
 * Fills in a resource dialog when its button is clicked. It builds a dialog name from the
 * destination resource and, if a dialog instance is present, fills its ResourceDialog with a
 * localized description, a storage line, two icons and the gem exchange craft. It then optionally
 * reverses the dialog's direction and refreshes it last.
 */
using UnityEngine;

public class ButtonShowResourceDialog : ButtonShowDialog
{	
	public UISprite sourceIcon;
	public ResourceBase destinationResource;
	public Craft gemExchangeCraft;

	public bool flipDirection;

	public override void OnClick()
	{
		base.OnClick();

		string dialogName = "ResourceDialog" + destinationResource.resourceName;
		dialogShowOptions.referenceName = dialogName;

		if(dialog != null)
		{
			dialog.referenceName = dialogName;

			ResourceDialog resourceDlg = dialog.GetComponentInChildren<ResourceDialog>();
			resourceDlg.descriptionText.text = Locale.GetString("resourceDialog" + destinationResource.resourceName + "Description");

			// A storage line appears only when the cap value is above zero; otherwise the storage
			// text object is hidden.
			if(destinationResource.resourceCap.currentValue > 0)
			{
				string capacityString = Locale.GetString("resourceDialogAvailableOverCapacity", "{resource} Stored: {color}{available}/{capacity}{endColor}");
				capacityString = capacityString.Replace("{resource}", 		destinationResource.resourceName);
				// The [0088CC] and [-] tags colour the amount, so display values 50 and 100 give
				// "{name} Stored: [0088CC]50/100[-]".
				capacityString = capacityString.Replace("{color}", 			"[0088CC]");
				capacityString = capacityString.Replace("{available}", 		destinationResource.getDisplayValue());
				capacityString = capacityString.Replace("{capacity}", 		destinationResource.resourceCap.resource.getDisplayValue());
				capacityString = capacityString.Replace("{endColor}", 		"[-]");
	
				resourceDlg.storageText.text = capacityString;
			}
			else
			{
				resourceDlg.storageText.gameObject.active = false;
			}

			resourceDlg.sourceSprite.spriteName = sourceIcon.spriteName;
			resourceDlg.destinationSprite.spriteName = destinationResource.miniIcon.spriteName;
			resourceDlg.gemExchangeCraft = gemExchangeCraft;

			if(flipDirection)
			{
				resourceDlg.FlipDirection();
			}

			// The refresh runs after the icons, craft and direction are set, so it sees all of
			// them.
			resourceDlg.UpdateDialog();
		}
	}
}
