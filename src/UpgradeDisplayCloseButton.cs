/*
 * On click, closes the upgrade display, cleans it up, then hides it.
 */
using UnityEngine;

public class UpgradeDisplayCloseButton : MonoBehaviour
{
	public UpgradeDisplayManager upgradeDisplayManager;

	void OnClick()
	{
		upgradeDisplayManager.Close();
		upgradeDisplayManager.Cleanup();
		Rendering.Hide(upgradeDisplayManager.transform);
	}
}
