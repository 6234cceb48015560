/*
 * A purchase driver that never succeeds: each DoPurchase starts a coroutine that reports failure
 * two seconds later, and the item is ignored.
 */
using UnityEngine;
using System;
using System.Collections;

class DelayedFailDriver : PlatformPurchaseDriver
{
	public override event Action<IAPItemInfo> OnPurchaseSuccess;
	public override event Action<object> OnPurchaseFail;

	public override void DoPurchase(IAPItemInfo item)
	{
		CoroutineManager.Spawn(FailAfterDelay());
	}

	IEnumerator FailAfterDelay()
	{
		yield return new WaitForSeconds(2.0f);

		// Raising an event with no subscribers would throw, so the check skips it.
		if (OnPurchaseFail != null)
			OnPurchaseFail("not implemented for this platform");
	}
}
