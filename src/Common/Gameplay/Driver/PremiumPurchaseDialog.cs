using UnityEngine;

// Lists the config's IAP items, each with a button that buys it.
public class PremiumPurchaseDialog : UIDialog
{
	public IAPItemInfoList iapList;
	public IAPPurchaseButton rowPrefab;
	public Transform grid;

	void Start()
	{
		foreach (IAPItemInfo item in iapList.iaps)
		{
			IAPPurchaseButton row = Prefab.AddChild<IAPPurchaseButton>(rowPrefab, grid);
			row.name = item.sku;
			row.item = item;
			row.label.text = item.title + " (" + item.outputAmount + " Rubies) " + item.displayPrice;
		}
	}
}
