/*
 * One point shop entry that refreshes its amount, price and optional value label whenever it is
 * enabled. When pressed, it forwards its amount and price to the shared PointShop.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointShopNode : MonoBehaviour
{
	[SerializeField]
	private PointShop pointShop;

	[SerializeField]
	private Text volumeText;

	[SerializeField]
	private Text priceText;

	[SerializeField]
	private Text valueText;

	[SerializeField]
	private int valueCount;

	[SerializeField]
	private int volume = 100;

	[SerializeField]
	private int price = 120;

	private void OnEnable()
	{
		volumeText.text = volume.ToString();
		priceText.text = price.ToString();
		// The value label shows only for a positive valueCount. Otherwise it is hidden, with no
		// band to hide here.
		if (valueCount > 0)
		{
			valueText.text = valueCount.ToString() + Localization.GetText("42");
		}
		else
		{
			valueText.gameObject.SetActive(false);
		}
	}

	public void PurchaseCheck()
	{
		pointShop.PurchaseCheck(volume, price);
	}
}
