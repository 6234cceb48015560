/*
 * Init writes the message: level 5 of Farm with isLevelUp reads "You reached Farm 5!".
 */
using UnityEngine;

public class LevelUpDialog : UIDialog
{
	public UILabel messageLabel;

	public void Init(int level, bool isLevelUp, string resourceName)
	{
		messageLabel.text = (isLevelUp ? "You reached " : string.Empty) + resourceName + " " + level + "!";
	}
}
