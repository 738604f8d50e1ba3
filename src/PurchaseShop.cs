/*
 * One purchase button in the coin shop. PurchaseShopManager calls Initialize with the product
 * index and its price, base coin count and bonus coin count. Initialize fills the labels for the
 * current language, and pressing the button sends the stored product id back to the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseShop : MonoBehaviour {

  /// <summary>
  /// マネージャー
  /// </summary>
  [SerializeField]
  private PurchaseShopManager purchaseShopManager;
  /// <summary>
  /// 課金商品
  /// </summary>
  [SerializeField]
  private PurchaseShopManager.BillingProductId billingProductId;

  /// <summary>
  /// 金額
  /// </summary>
  private int priceNum;
  /// <summary>
  /// 通常所持数
  /// </summary>
  private int getNum;
  /// <summary>
  /// おまけ所持数
  /// </summary>
  private int bonusNum;

  [SerializeField]
  private Image image;                          // 画像
  [SerializeField]
  private Text priceNumText;                          // 金額
  [SerializeField]
  private Text getNumText;                            // 通常所持数
  [SerializeField]
  private Text bonusNumText;                          // おまけ所持数  

  public void Initialize(int index, Sprite sprite, int priceNum, int getNum, int bonusNum) {
    // The index is cast directly to the enum, so index 0 becomes coin_1. It must stay within 0 to
    // 5 to name a defined product.
    billingProductId = (PurchaseShopManager.BillingProductId)index;
    image.sprite = sprite;
    this.priceNum = priceNum;
    this.getNum = getNum;
    this.bonusNum = bonusNum;

    // Both branches show the price with a yen sign. The language changes only the coin and bonus
    // wording.
    if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
      priceNumText.text = "￥" + this.priceNum.ToString();
      getNumText.text = "コイン " + this.getNum.ToString() + "枚";
      bonusNumText.text = "" + this.bonusNum.ToString() + "枚お得!";
      // The bonus label's parent is hidden when the bonus is 0. For example, the first product has
      // bonus 0, so its bonus badge is hidden.
      if (bonusNum == 0) { bonusNumText.transform.parent.gameObject.SetActive(false); }
      else { bonusNumText.transform.parent.gameObject.SetActive(true); }
    } else {
      priceNumText.text = "￥" + this.priceNum.ToString();
      getNumText.text = "Coin " + this.getNum.ToString() + "";
      bonusNumText.text = "" + this.bonusNum.ToString() + " Bonus!";
      if (bonusNum == 0) { bonusNumText.transform.parent.gameObject.SetActive(false); }
      else { bonusNumText.transform.parent.gameObject.SetActive(true); }
    }
  }

  /// <summary>
  /// ボタンを押した時
  /// </summary>
  public void PurchaseButton() {
    // The product id comes from Initialize, or from the serialized field if Initialize has not run
    // yet.
    purchaseShopManager.Purchase(billingProductId);
  }
}
