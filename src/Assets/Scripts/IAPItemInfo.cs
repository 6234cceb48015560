/// <summary>
/// Describes one store item: its SKU, texts, price, reward and icon.
/// </summary>
[System.Serializable]
public class IAPItemInfo
{
	public string sku;
	public string title;
	public string displayPrice;
	public Resource outputResource;
	public int outputAmount;
	public UISprite icon;
}
