/*
 * One coin shop entry that shows its own amount and price each time it is enabled. When pressed,
 * it hands its icon sprite, amount and price to the shared CoinShop confirmation panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinShopNode : MonoBehaviour
{
	[SerializeField]
	private CoinShop coinShop;

	[SerializeField]
	private Image icon;

	[SerializeField]
	private Text volumeText;

	[SerializeField]
	private Text priceText;

	[SerializeField]
	private Text valueText;

	[SerializeField]
	private int valueCount;

	[SerializeField]
	private GameObject band;

	[SerializeField]
	private int volume = 100;

	[SerializeField]
	private int price = 120;

	private void OnEnable()
	{
		volumeText.text = volume.ToString() ;
		priceText.text = price.ToString();
		// A valueCount above zero shows the number with localized suffix "42". The early return
		// keeps the text and band visible. Zero or below hides both.
		if (valueCount > 0)
		{
			valueText.text = valueCount.ToString() + Localization.GetText("42");
			return;
		}
		valueText.gameObject.SetActive(false);
		band.SetActive(false);
	}

	/// <summary>
	/// Forwards the sprite shown on this node, so the confirmation panel shows the same icon as the
	/// entry.
	/// </summary>
	public void PurchaseCheck()
	{
		coinShop.PurchaseCheck(icon.sprite, volume, price);
	}
}
