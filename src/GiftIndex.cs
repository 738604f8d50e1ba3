/*
 * One row in the gift list. It shows a present's icon, texts and claim button, and it claims the
 * present from the server when the button is pressed. GiftWinodw fills the public fields after
 * cloning the row, and IconCheck keeps the icon matched to elementId on every frame. After a
 * successful claim, the row passes the item to the window, destroys itself and asks the window to
 * reload.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using JALNEDOR;
using JALNEDOR.Json;

public class GiftIndex : MonoBehaviour {

  public Text textLabel;
  public Text insertTimeLabel;
  public Text getTimeLabel;
  public Text getCountLabel;

  public Image icon;
  public Image background;
  public GameObject getButton;   //プレゼント取り出しボタン

  public int id;
  public int presentType;
  public int elementId;          //内容番号
  public int elementVolume;
  public int isPending;
  public bool getFlag;           //取り出し済かのフラグ

  [SerializeField]
  private List<Sprite> presentSpriteList;
  [SerializeField]
  private GiftWinodw giftWindow;

  private JALNEDOR.Present present = new JALNEDOR.Present();

  private void Start() {
    Text getButtonLabel = null;
    if (getButton != null) { getButtonLabel = getButton.GetComponentInChildren<Text>(); }
    if (getButtonLabel != null) {
    }
    IconCheck();
  }

  private void Update() {
    IconCheck();
  }

  /// <summary>
  /// ボタンが押された時
  /// </summary>
  public void OnClick() {
    // GetGift deactivates the row before Hide greys it out and removes the button. The server
    // request is already sent at that point, and GetEnd still runs on success.
    GetGift();
    Hide();
  }

  /// <summary>
  /// プレゼントを受け取ったときの処理
  /// </summary>
  private void GetGift() {
    
    string generateId = MainManager.User.GenerateId;
    present.GetPresent(generateId, new int[] { id }, GetEnd, delegate {
      Debug.Log("失敗");
    });
    gameObject.SetActive(false);
  }

  /// <summary>
  /// 表示しない
  /// </summary>
  public void Hide() {
    icon.color = new Color(0.5f, 0.5f, 0.5f, 1);
    background.color = new Color(0.5f, 0.5f, 0.5f, 1);
    Destroy(getButton.gameObject);
    // With getFlag set, GiftWinodw.Update stops counting this row as an unclaimed present.
    getFlag = true;
  }

  /// <summary>
  /// アイコンの取得
  /// </summary>
  private void IconCheck() {
    // elementId is 1-based. For example, elementId 2 selects presentSpriteList[1]. An id of 0 or
    // one past the list end leaves the current sprite unchanged.
    if (elementId - 1 >= 0 && elementId - 1 < presentSpriteList.Count) {
      icon.sprite = presentSpriteList[elementId - 1];
    }
  }

  /// <summary>
  /// Runs only on a successful claim. The item is granted before the row is destroyed.
  /// </summary>
  private void GetEnd(JsonBase json) {
    giftWindow.GetItem(presentType, elementId, elementVolume);
    Destroy(this.gameObject);
    giftWindow.GetList();
  }

  
}
