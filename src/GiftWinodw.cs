/*
 * Gift box window with two tabs: current presents and claim history. GetList and GetHistory switch
 * tabs through historyFlag, destroy the rows of the tab being loaded, hide the other tab's rows
 * and request that list from the server. The success callbacks build rows with CreateIndex by
 * cloning indexOriginal. Update and GetListSuccess drive three "new" badges from the current rows.
 * GiftIndex rows call back into GetItem and GetList after a claim succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using JALNEDOR;

public class GiftWinodw : MonoBehaviour {

  //----------------------------
  // Public
  //----------------------------
  [System.Serializable]
  public class Data {

    private int page_max;

    [System.Serializable]
    public class Present {
      public int id;
      public string userId;
      public int senderId;
      public int presentType;
      public int elementId;       //内容番号
      public int elementVolume;
      public int isPending;
      public string insertDatetime;
      public string presentGetTime;
      public string userMessage;
    }

    public Data.Present[] list;
  }

  public Image giftTabSprite;
  public Image recordTabSprite;
  public Text giftTabLabel;
  public Text recordTabLabel;

  public GiftIndex indexOriginal;
  /// <summary>
  /// Vertical spacing between rows in local units. The nth row sits n times this distance below the
  /// template.
  /// </summary>
  private const float indexHeight = 105.0f;

  public GameObject openButton;

  public GameObject newLabel;
  public GameObject newLabel2;
  public GameObject newLabel3;

  /// <summary>
  /// Each tab keeps its own row list. GiftIndex.GetEnd can destroy a row that is still listed,
  /// which is why the loops below check for null.
  /// </summary>
  private List<GiftIndex> indexList = new List<GiftIndex>();
  private List<GiftIndex> indexHistoryList = new List<GiftIndex>();

  /// <summary>
  /// Starts true so that the first GetList call passes its guard and loads the gift tab.
  /// </summary>
  private bool historyFlag = true;

  private JALNEDOR.Present present = new JALNEDOR.Present();

  /// <summary>
  /// Only item ids 1 to itemKind get a claim button in CreateIndex and a grant in GetItem.
  /// </summary>
  private int itemKind = 2; // プレゼントの種類数

  //-------------------------------------
  private void Start() {
    // The template is kept hidden, so only clones show in the list.
    if (indexOriginal.gameObject.activeSelf) { indexOriginal.gameObject.SetActive(false); }
    // Without a GenerateId no list is requested, and both tabs stay empty until GetList is called
    // later.
    if (string.IsNullOrEmpty(MainManager.User.GenerateId)) {
      return;
    }
    // プレゼント通知チェック
    GetList();
  }

  private void Update() {
    // 獲得可能プレゼントが存在したら新着マーク表示
    if (indexList.Count > 0) {
      for (int i = 0; i < indexList.Count; i++) {
        // A row lights the badges only on the gift tab and only while it is unclaimed. The first
        // such row sets the badges and ends the frame's check.
        if (!(historyFlag == false && indexList[i].getFlag == false)) {
          continue;
        }
        newLabel.gameObject.SetActive(true);
        newLabel2.gameObject.SetActive(true);
        newLabel3.gameObject.SetActive(true);
        return;
      }
      newLabel.gameObject.SetActive(false);
      newLabel2.gameObject.SetActive(false);
      newLabel3.gameObject.SetActive(false);
    }
  }

  private void LateUpdate() {

  }

  /// <summary>
  ///  タブの色を変える
  /// </summary>
  private void ChangeTabColor() {
    // Of the two colours, each channel of (11, 89, 186) is lower than in (20, 126, 222). The tab
    // that is not being shown gets the darker one.
    giftTabSprite.color = (historyFlag == true) ? new Color(11 / 255.0f, 89 / 255.0f, 186 / 255.0f) : new Color(20 / 255.0f, 126 / 255.0f, 222 / 255.0f);
    recordTabSprite.color = (historyFlag == false) ? new Color(11 / 255.0f, 89 / 255.0f, 186 / 255.0f) : new Color(20 / 255.0f, 126 / 255.0f, 222 / 255.0f);
  }

  /// <summary>
  ///  現在のプレゼント一覧を取得する
  /// </summary>
  public void GetList() {
    // Works only while historyFlag is true, that is from the history tab or on the first call. A
    // call made while the gift tab is already showing does nothing.
    if (historyFlag == true) {
      historyFlag = false;
      ChangeTabColor();
      for (int i = 0; i < indexList.Count; i++) {
        // Unity's == reports a destroyed row as null, so rows already removed by a claim are
        // skipped.
        if (indexList[i] == null) { continue; }
        Destroy(indexList[i].gameObject);
      }
      indexList.Clear();
      // History rows are only hidden here. GetHistory destroys them the next time that tab loads.
      HideIndexList(indexHistoryList);
      string generateId = MainManager.User.GenerateId;
      present.LoadPresentList(generateId, GetListSuccess);
    }
  }

  /// <summary>
  ///  現在のプレゼント一覧を成功時
  /// </summary>
  private void GetListSuccess(JALNEDOR.PresentJson presentJson) {
    // Unity's overloaded == is true for a destroyed component, so a response that arrives after
    // the window is gone is dropped.
    if (this == null) {
      Debug.Log("<color=yellow>途中で遷移した</color>");
      return;
    }

    List<PresentDto> dtoList = presentJson.presentList;
    CreateIndex(dtoList, indexList);
    for (int i = 0; i < indexList.Count; i++) {
      indexList[i].getTimeLabel.text = string.Empty;
    }

    // The badges turn on whenever any row exists. Update then narrows this to unclaimed rows while
    // the gift tab shows.
    bool getFlag = indexList.Count > 0;
    newLabel.gameObject.SetActive(getFlag);
    newLabel2.gameObject.SetActive(getFlag);
    newLabel3.gameObject.SetActive(getFlag);
  }

  /// <summary>
  /// 履歴の取得
  /// </summary>
  public void GetHistory() {
    // Mirrors GetList: it acts only while the gift tab is showing, so repeated taps on the history
    // tab send no extra requests.
    if (historyFlag == false) {
      historyFlag = true;
      ChangeTabColor();
      for (int i = 0; i < indexHistoryList.Count; i++) {
        Destroy(indexHistoryList[i].gameObject);
      }
      indexHistoryList.Clear();
      HideIndexList(indexList);
      string generateId = MainManager.User.GenerateId;
      present.LoadPresentHistoryList(generateId, GetHistorySuccess);
    }
  }

  /// <summary>
  /// 履歴の取得成功時
  /// </summary>
  private void GetHistorySuccess(JALNEDOR.PresentJson presentJson) {
    List<PresentDto> dtoList = presentJson.presentList;
    CreateIndex(dtoList, indexHistoryList);
    for (int i = 0; i < indexHistoryList.Count; i++) {
      // Hide greys each history row, removes its button and sets getFlag, so history rows never
      // light the badges.
      indexHistoryList[i].Hide();
      indexHistoryList[i].insertTimeLabel.text = string.Empty;
    }
  }

  /// <summary>
  /// プレゼント一覧を非表示
  /// </summary>
  private void HideIndexList(List<GiftIndex> hideIndexList) {
    // j holds the count once at loop start. The loop only deactivates rows and never removes them,
    // so the count stays valid.
    for (int i = 0, j = hideIndexList.Count; i < j; i++) {
      if (hideIndexList[i] == null) { continue; }
      hideIndexList[i].gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// プレゼント一覧を生成
  /// </summary>
  private void CreateIndex(List<PresentDto> dtoList, List<GiftIndex> indexList) {
    // 一度離脱した後となる場合、nullチェック
    if (this == null) { return; }
    // A null or empty list adds no rows and leaves the target list as it is.
    if (dtoList == null || dtoList.Count <= 0) { return; }
    for (int i = 0; i < dtoList.Count; i++) {
      // The parameter indexList shadows the field of the same name, so the history call positions
      // and stores rows in indexHistoryList.
      GiftIndex index = Instantiate(indexOriginal);
      index.transform.parent = indexOriginal.transform.parent;
      index.transform.localScale = indexOriginal.transform.localScale;
      // Rows stack downward from the template by the list's current count. For example, with two
      // rows already added, the next one sits 210 units below the template.
      index.transform.localPosition = indexOriginal.transform.localPosition + Vector3.down * indexHeight * indexList.Count;
      index.gameObject.SetActive(true);
      index.textLabel.text = dtoList[i].description;
      index.insertTimeLabel.text = dtoList[i].start + "";
      index.getTimeLabel.text = dtoList[i].Start + "";
      index.id = dtoList[i].id;

      // presentType and elementId both come from itemId. GetItem decides what to grant from
      // elementId.
      index.presentType = dtoList[i].itemId;
      index.elementId = dtoList[i].itemId;
      index.elementVolume = dtoList[i].count;
      index.getCountLabel.text = index.elementVolume + "";

      // Inserttime
      string time = dtoList[i].Start.ToString("yyyy-MM-dd HH:mm:ss");
      index.insertTimeLabel.text = time;

      string getTime = dtoList[i].Start.ToString("yyyy-MM-dd HH:mm:ss");
      index.getTimeLabel.text = getTime;

      if (string.IsNullOrEmpty(index.icon.sprite.name)) {
        Destroy(index.getButton.gameObject);
      }
      // On the history tab the claim button is hidden, whatever the item is.
      if (historyFlag == true) {
        index.getButton.gameObject.SetActive(false);
      }
      // For example, itemId 3 with itemKind 2 keeps the row visible but hides its claim button.
      if (dtoList[i].itemId < 1 || dtoList[i].itemId > itemKind) { // 存在しないプレゼントの種類だった場合、バグをはく、プレゼントなしにする
        index.getButton.gameObject.SetActive(false);
      }
      indexList.Add(index);
    }
  }

  /// <summary>
  /// アイテムを受け取る
  /// </summary>
  public void GetItem(int presentType, int elementId, int elementVolume) {
    // elementId 1 adds to coins, 2 adds to points, and any other id grants nothing.
    switch (elementId) {
      case 1: SaveData.CoinCount += elementVolume; break;
      case 2: SaveData.PointCount += elementVolume; break;
    }
  }

  /// <summary>
  /// プレゼントボタンを押した時のイベント
  /// </summary>
  private void ClickOpenButton() {
    // Goes through GetList's historyFlag guard, so it reloads only when the history tab is
    // showing.
    GetList();
  }
}
