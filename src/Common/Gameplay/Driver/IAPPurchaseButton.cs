/*
 * On click, buys its item through the shared platform purchase driver.
 */
using UnityEngine;

public class IAPPurchaseButton : MonoBehaviour
{
	public UILabel label;

	[HideInInspector]
	public IAPItemInfo item;

	void OnClick()
	{
		PlatformPurchaseDriver.instance.DoPurchase(item);
	}
}
