/*
 * Shows a coin purchase confirmation panel and fills its icon, amount and price from the values a
 * shop node passes in. No coins change here.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinShop : MonoBehaviour
{
	[SerializeField]
	private GameObject confirmation;

	[SerializeField]
	private Image coinsImages;

	[SerializeField]
	private Text volumeText;

	[SerializeField]
	private Text priceText;

	public void PurchaseCheck(Sprite icon, int volume, int price)
	{
		confirmation.SetActive(true);
		coinsImages.sprite = icon;
		volumeText.text = volume.ToString() ;
		priceText.text = price.ToString();
	}
}
