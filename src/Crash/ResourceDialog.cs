/*
 * UpdateDialog needs gemExchangeCraft set first. It writes the offer from the craft's first output
 * and first input and hands the craft to the exchange button. FlipDirection swaps only the sprites
 * and leaves the craft as it is.
 */
using UnityEngine;

// Exchanges rubies for a resource.
public class ResourceDialog : MonoBehaviour
{
	public UILabel descriptionText;
	public UILabel storageText;
	public UISprite sourceSprite;
	public UISprite destinationSprite;
	public UILabel exchangeText;
	public CraftButton exchangeButton;

	[HideInInspector]
	public Craft gemExchangeCraft;

	public void FlipDirection()
	{
		string source = sourceSprite.spriteName;
		sourceSprite.spriteName = destinationSprite.spriteName;
		destinationSprite.spriteName = source;
	}

	public void UpdateDialog()
	{
		ResourceBundle input = gemExchangeCraft.inputs[0];
		ResourceBundle output = gemExchangeCraft.outputs[0];
		// Example: output 500 and input 10 read "Get 500 <output name> for 10 <input name>", with
		// each name picked by GetResourceNameAuto for its amount.
		exchangeText.text = "Get " + output.resource.getDisplayValue(output.currentValue) + " " + output.resource.GetResourceNameAuto(output.currentValue)
			+ " for " + input.resource.getDisplayValue(input.currentValue) + " " + input.resource.GetResourceNameAuto(input.currentValue);
		exchangeButton.craft = gemExchangeCraft;
	}
}
