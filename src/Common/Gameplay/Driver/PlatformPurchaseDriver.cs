using UnityEngine;
using System;

// Buys IAP items from the store of the platform the game runs as.
public abstract class PlatformPurchaseDriver
{
	public abstract event Action<IAPItemInfo> OnPurchaseSuccess;
	public abstract event Action<object> OnPurchaseFail;

	public abstract void DoPurchase(IAPItemInfo item);

	private static PlatformPurchaseDriver _instance;

	public static PlatformPurchaseDriver instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = ForPlatform(App.instance.Platform);
				_instance.OnPurchaseSuccess += OnItemPurchased;
				_instance.OnPurchaseFail += OnItemPurchaseFailed;
			}
			return _instance;
		}
	}

	// the app stores' drivers are billing services that aren't part of this program, so every platform
	// here gets the driver for platforms without a store
	static PlatformPurchaseDriver ForPlatform(string platform)
	{
		return new DelayedFailDriver();
	}

	static void OnItemPurchased(IAPItemInfo item)
	{
		item.outputResource.availableCount += item.outputAmount;
	}

	static void OnItemPurchaseFailed(object reason)
	{
		UIDialogManager.instance.ShowAlert("Purchase Failed", "The purchase failed: " + reason, ShowDialogMode.ShowOnTop);
	}
}
