/*
 * Coin shop dialog. It builds six buttons from static product tables, starts a store purchase for
 * the chosen product and grants coins when the purchase succeeds. ProductName, PriceArray,
 * GetArray, BonusArray and BillingProductId are parallel by index. For example, index 2 means
 * coin_3, price 1080, 470 base coins and 20 bonus. Purchase stores the chosen id and creates a
 * ProductBuyer. Its success or failure callback clears the buyer, hides the loading overlay,
 * releases the back lock and shows the matching result dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PurchaseShopManager : MonoBehaviour {

  /// <summary>
  /// 課金商品
  /// </summary>
  private PurchaseShopManager.BillingProductId billingProductId;

  public List<Sprite> spriteList;
  [SerializeField]
  private PurchaseShop purchaseShopButtonOriginal;
  [HideInInspector]
  private List<PurchaseShop> purchaseShopButtonList;

  [SerializeField]
  private GameObject confirmationDialog;        // 購入確認画面
  [SerializeField]
  private GameObject success;
  [SerializeField]
  private GameObject failure;

  /// <summary>
  /// 課金商品
  /// </summary>
  public static string[] ProductName = new string[] {
    "com.obveza.tabletennis3d.coin_1",
    "com.obveza.tabletennis3d.coin_2",
    "com.obveza.tabletennis3d.coin_3",
    "com.obveza.tabletennis3d.coin_4",
    "com.obveza.tabletennis3d.coin_5",
    "com.obveza.tabletennis3d.coin_6"
  };

  /// <summary>
  /// 価格
  /// </summary>
  public static int[] PriceArray = new int[] {
    240,
    480,
    1080,
    2500,
    4800,
    9800
  };

  /// <summary>
  /// 基本コイン
  /// </summary>
  public static int[] GetArray = new int[] {
    100,
    205,
    470,
    1100,
    2200,
    4800
  };

  /// <summary>
  /// オマケコイン
  /// </summary>
  public static int[] BonusArray = new int[] {
    0,
    5,
    20,
    58,
    200,
    717
  };

  /// <summary>
  /// ローディングの表示
  /// </summary>
  private bool loadingFlg;

  /// <summary>
  /// ローディング最大表示時間
  /// </summary>
  private float loadingTimer;
  /// <summary>
  /// Seconds before Update gives up on the loading overlay.
  /// </summary>
  private const float loadingTimeLimit = 10.0f;

  /// <summary>
  /// 課金商品
  /// </summary>
  public enum BillingProductId {
    coin_1,
    coin_2,
    coin_3,
    coin_4,
    coin_5,
    coin_6,
  }

  #region 課金商品消費用

  /// <summary>
  /// 課金商品消費用
  /// </summary>
  private JALNEDOR.Purchase4.Android.Consumable.ProductBuyer _productBuyer;

  #endregion

  // Update is called once per frame
  void Update() {
    // While loadingFlg is set, the countdown uses unscaled time, so a paused time scale does not
    // stop it. At zero it hides the overlay, releases the back lock and closes the shop.
    if (loadingFlg) {
      loadingTimer -= Time.unscaledDeltaTime;
      if (loadingTimer < 0) {
        loadingFlg = false;
        MainManager.Instance.loadingObject.gameObject.SetActive(false);
        OldMainManager.SetBackLock = false;

        gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Each time the shop opens, both result dialogs are hidden, the shop is registered with the
  /// back-hide handling and the button labels are refreshed.
  /// </summary>
  private void OnEnable() {
    if (success != null) { SuccessOff(); }
    if (failure != null) { FailureOff(); }
    OldMainManager.BackHideAdd(this.gameObject);
    Initialize();

  }

  private void Initialize() {
    // The buttons are created only once. Later enables reuse them and only re-run Initialize on
    // each one.
    if (purchaseShopButtonList == null || purchaseShopButtonList.Count == 0) {
      purchaseShopButtonList = new List<PurchaseShop>();
      purchaseShopButtonOriginal.gameObject.SetActive(false);
      // The six buttons match the six entries in each table, so spriteList also needs at least six
      // sprites.
      for (int i = 0; i < 6; i++) {

        PurchaseShop purchaseShop = Instantiate(purchaseShopButtonOriginal);
        purchaseShop.transform.SetParent(purchaseShopButtonOriginal.transform.parent);
        purchaseShop.transform.localScale = purchaseShopButtonOriginal.transform.localScale;
        purchaseShop.transform.position = purchaseShopButtonOriginal.transform.position;
        purchaseShop.gameObject.SetActive(true);
        purchaseShopButtonList.Add(purchaseShop);
      }
    }
    for (int i = 0; i < purchaseShopButtonList.Count; i++) {
      // Passing i keeps each button tied to the same index in all four tables.
      purchaseShopButtonList[i].Initialize(i, spriteList[i], PriceArray[i], GetArray[i], BonusArray[i]);
    }
  }

  /// <summary>
  /// 購入したコインの付与
  /// </summary>
  private void GetItem() {
    int getCoin = 0;
    BillingProductId bp = this.billingProductId;

    // For example, coin_4 is index 3 and adds 1100 coins.
    getCoin = GetArray[(int)bp];

    SaveData.CoinCount += getCoin;
    // PlayerPrefs.Save writes pending preference changes to storage right away.
    PlayerPrefs.Save();
  }

  /// <summary>
  /// 購入画面終了
  /// </summary>
  public void CoinShopDialogOff() {
    DialogActive(false, this.gameObject);
  }

  /// <summary>
  /// 購入確認画面を起動
  /// </summary>
  public void ConfirmationDialogOn() {
    DialogActive(true, confirmationDialog);
  }
  /// <summary>
  /// 購入確認画面を終了する
  /// </summary>
  public void ConfirmationDialogOff() {
    DialogActive(false, confirmationDialog);
  }

  /// <summary>
  /// 成功画面の表示
  /// </summary>
  public void SuccessOn() {
    DialogActive(true, success);
  }
  /// <summary>
  /// 成功画面の削除
  /// </summary>
  public void SuccessOff() {
    DialogActive(false, success);
  }

  /// <summary>
  /// 失敗画面
  /// </summary>
  public void FailureOn() {
    DialogActive(true, failure);
  }
  /// <summary>
  /// 失敗画面
  /// </summary>
  public void FailureOff() {
    DialogActive(false, failure);
  }

  /// <summary>
  /// ダイアログの表示
  /// </summary>
  private void DialogActive(bool on, GameObject dialogObje) { OldMainManager.DialogActive(on, dialogObje); }

  /// <summary>
  /// 課金商品の購入
  /// </summary>
  public void Purchase(PurchaseShopManager.BillingProductId bpID) {

    //*1 For Consumable test START
    if(_productBuyer == null) {

      // The overlay and the back lock are set before the buyer is created, so the user cannot
      // leave the screen during the store flow.
      MainManager.Instance.loadingObject.gameObject.SetActive(true);
      OldMainManager.SetBackLock = true;
      //*1 For Consumable test END

      billingProductId = bpID;
      // billingProductId is assigned before the buyer is built, so the callbacks read the product
      // that was actually chosen.
      _productBuyer = new JALNEDOR.Purchase4.Android.Consumable.ProductBuyer(SaveData.GenerateId, ProductName[(int)billingProductId],
        ProductBuyerSuccess,
        ProductBuyerFailed
      );

      //*1 For Consumable test START
    } else {
      // A tap while a purchase is still in progress goes straight to the failure path. That path
      // also clears _productBuyer, so the next tap can start a fresh purchase.
      ProductBuyerFailed(null);
    }
    //*1 For Consumable test END
  }


  /// <summary>
  /// Clearing _productBuyer first lets a new purchase start after this one.
  /// </summary>
  public void ProductBuyerSuccess(JALNEDOR.Purchase4.IPurchase purchase) {

    //*1 For Consumable test START
    _productBuyer = null; 
    //*1 For Consumable test END

    var productBuyer = purchase as JALNEDOR.Purchase4.Android.Consumable.ProductBuyer;
    var product = productBuyer.GetProduct(ProductName[(int)billingProductId]);

    string currency = product.metadata.isoCurrencyCode;
    var strTransactionId = product.transactionID;


    // The overlay and the back lock are released and the success dialog is shown before the coins
    // are granted.
    MainManager.Instance.loadingObject.gameObject.SetActive(false);
    OldMainManager.SetBackLock = false;
    loadingFlg = false;
    if (success != null) { SuccessOn(); }
    GetItem();

    Debug.Log("課金成功");

    // Analytics reporting happens after the grant, so a problem while reporting does not undo the
    // coins.
    JALNEDOR.GoogleAnalytics.LogPurchase((int)billingProductId, ProductName[(int)billingProductId], ProductName[(int)billingProductId], ProductName[(int)billingProductId], product.metadata.localizedPrice.ToString(), "1", strTransactionId, currency);

    JALNEDOR.AppsFlyerManager.Purchase(product.metadata.isoCurrencyCode, product.metadata.localizedPrice.ToString());

    // The try/catch swallows any exception from this last report, and the method ends normally.
    try { IGAWorksManager.Purchase(strTransactionId, ProductName[(int)billingProductId], billingProductId.ToString(), PriceArray[(int)billingProductId], 1, IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.JP_JPY, "coin"); } catch { }
  }

  /// <summary>
  /// Also called directly by Purchase with a null argument, so this method must not use purchase.
  /// </summary>
  public void ProductBuyerFailed(JALNEDOR.Purchase4.IPurchase purchase) {

    //*1 For Consumable test START
    _productBuyer = null; 
    //*1 For Consumable test END

    MainManager.Instance.loadingObject.gameObject.SetActive(false);
    OldMainManager.SetBackLock = false;
    loadingFlg = false;
    if (failure != null) { FailureOn(); }

    Debug.Log("課金失敗");
  }

}
