/*
 * Point purchase flow. A node calls PurchaseCheck to show the confirmation and store the amount
 * and price. PointPurchase then spends coins and adds points, or shows a not-enough dialog.
 * PurchaseCheck must come first, because PointPurchase uses the stored fields.
 */
using JALNEDOR;
using UnityEngine;
using UnityEngine.UI;

public class PointShop : MonoBehaviour
{
	[SerializeField]
	private GameObject confirmation;

	[SerializeField]
	private Text volumeText;

	[SerializeField]
	private Text priceText;

	public int volume;

	public int price;

	[SerializeField]
	private GameObject purchaseDialog;

	[SerializeField]
	private GameObject notEnoughDialog;

	public void PurchaseCheck(int volume, int price)
	{
		confirmation.SetActive(true);
		volumeText.text = volume.ToString();
		priceText.text = price.ToString() ;
		this.volume = volume;
		this.price = price;
	}

	public void PointPurchase()
	{
		confirmation.SetActive(false);
		// Paying the exact balance is allowed. A price of 120 with 120 coins leaves 0.
		if (price > SaveData.CoinCount)
		{
			// On failure, the whole shop is hidden along with the confirmation panel, not only the
			// confirmation.
			base.gameObject.SetActive(false);
			notEnoughDialog.SetActive(true);
		}
		else
		{
			purchaseDialog.SetActive(true);
			SaveData.CoinCount -= price;
			SaveData.PointCount += volume;
			GameHistory.InsertDiamondUse("ポイント", 1, price, SaveData.CoinCount, volume);
		}
	}
}
