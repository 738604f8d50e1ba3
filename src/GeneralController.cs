/*
 * Fetches the server's general settings list and copies each entry into static fields of other
 * classes, choosing the target by the entry's id. GeneralGet is static, so other code can call it
 * without an instance, and Start calls it once when the component starts. The request is
 * asynchronous. The lambda runs later with the parsed json: it logs the server time, then walks
 * generalList and sends each element through a switch. Ids outside 1 to 11 are ignored. Every
 * target field keeps its previous value until the callback runs.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using JALNEDOR;
using JALNEDOR.Json;

public class GeneralController : MonoBehaviour {

    public static bool ShowFlg = false;
 
    /// <summary>
    /// These class-level defaults are separate from ServerSave.RateDialogShowCount, which case 2
    /// below overwrites with the server value.
    /// </summary>
    public static int RateDialogShowCount = 3;
    public static int RateDialogShowWin = 1;

	void Start () {
        GeneralGet();
	}

    void Update () {
	
	}

    public static void GeneralGet() {
        JALNEDOR.General general = new JALNEDOR.General();
        // Everything inside the lambda runs only when the response arrives, so nothing after this
        // call can rely on the settings being loaded yet.
        general.GetGeneralList((json) => {
            //----------------------------------------
            // サーバーの時間
            // 格納のパラメータはDateTime型
            //----------------------------------------
            System.DateTime serverDateTime = DateTime.Parse(json.serverDateTime);
            // DateTime.Parse throws on a string it cannot parse. A default DateTime such as
            // 0001-01-01 00:00:00 compares equal to new DateTime() and is not logged.
            if (serverDateTime != new System.DateTime()) {
                Debug.Log("ログイン: " + serverDateTime);
            }
            //----------------------------------------
            // 汎用
            // 格納のパラメータはjson.generalListのキー
            //----------------------------------------
            if (json.generalList == null || json.generalList.Count == 0) { return; }
            // Entries are applied in list order, and each case does plain assignments, so if two
            // entries share an id the later one wins.
            for (int i = 0; i < json.generalList.Count; i++) {
                GeneralDto element = json.generalList[i];
                // Each DTO has generic slots int1 to int4 and string1 to string4, and their
                // meaning depends entirely on id. Changing what a case reads changes which server
                // column feeds which setting.
                switch (element.id) {
                    // 外部サイト誘導ボタン
                    case 1:
                        // The three strings and the two ints are passed positionally in slot
                        // order, so DataSet's parameter order must match the server's slot layout.
                        MarketInduction.DataSet(element.string1, element.string2, element.string3, element.int1, element.int2);
                        break;
                    // レートメッセージ
                    case 2:
                        ServerSave.RateDialogUse = element.int1;
                        ServerSave.RateDialogShowCount = element.int2;
                        ServerSave.RateDialogTitleJP = element.string1;
                        ServerSave.RateDialogMessageJP = element.string2;
                        ServerSave.RateDialogRateButtonJP = element.string3;
                        break;
                    // レートメッセージ２
                    case 3:
                        SecondRateDialog.ServerSecondRateUseFlg = element.int1;
                        SecondRateDialog.ServerSecondRateCountMax = element.int2;
                        SecondRateDialog.secondRateMeesageString = element.string1;
                        SecondRateDialog.secondRateButtonYString = element.string2;
                        SecondRateDialog.secondRateButtonNoString = element.string3;
                        break;
                    // 外部サイト誘導ボタン２
                    case 4:
                        // The slot order differs from the field order: string2 is the URL and
                        // string3 is the English title, not the other way round.
                        ServerSave.ServerUrlButtonUse2 = element.int1;
                        ServerSave.ServerButtonTitleString2 = element.string1;
                        ServerSave.ServerButtonTitleStringEN2 = element.string3;
                        ServerSave.ServerButtonUrlString2 = element.string2;
                        break;
                    // レートメッセージ　タイトル用
                    case 5:
                        ServerSave.TitleRateDialogShowCount = element.int1;
                        ServerSave.TitleRateDialogActive = element.int2;
                        ServerSave.RateDialogTitleJP4 = element.string1;
                        ServerSave.RateDialogMessageJP4 = element.string2;
                        ServerSave.RateDialogRateButtonJP4 = element.string3;
                        break;
                    // ライフ数　回復時間
                    case 6:
                        ServerSave.LifeMax = element.int1;
                        ServerSave.LifeRecoveryTime = element.int2;
                        break;
                    // ライフ単価　コンティニュー単価
                    case 7:
                        ServerSave.LifePurchasePrice = element.int1;
                        ServerSave.ContinueCost = element.int2;
                        break;
                        // ボタンセットする番号 // 名前
                    case 8:
                        // Case 8 is the only case that uses string4 (the English world tour name).
                        ServerSave.TitleButtonSetNumber = element.int1;
                        ServerSave.StageNameJPN = element.string1;
                        ServerSave.StageNameEng = element.string2;
                        ServerSave.WorldTourNameJPN = element.string3;
                        ServerSave.WorldTourNameEng = element.string4;
                        // SelectButtonSet runs only when a TitleManager instance exists, so the
                        // new button number is applied at once only while one is present.
                        if (TitleManager.Instance != null) {
                            TitleManager.Instance.SelectButtonSet();
                        }
                       break;
                    // iron Source 確率
                    case 9:
                        // The three percentages are all assigned before IronSourceParcentJudge is
                        // called, and the reward percentage is assigned just before its own judge
                        // call.
                        ServerSave.IronSourceParcent = element.int1;
                        ServerSave.IronSourceParcentWorldTourParcent = element.int2;
                        ServerSave.IronSourceParcentStageParcent = element.int3;
                        ServerSave.IronSourceParcentJudge();
                        ServerSave.IronSourceParcentReward = element.int4;
                        ServerSave.IronSourceParcentRewardJudge();
                        break;
                    // ガチャ料金 コイン出現率
                    case 10:
                        ServerSave.GachaPrice = element.int1;
                        ServerSave.CoinEmergencePercent = element.int2;
                        break;
                    // 動画コイン確率　ライフ回復上限　コンティニュー
                    case 11:
                        ServerSave.VideoCoinHitParcent = element.int1;
                        ServerSave.LifeVideoMax = element.int2;
                        ServerSave.ContinueVideoParcent = element.int3;
                        break;
                }
            }
            // This line is skipped when the list is null or empty, because the early return above
            // exits the lambda first.
            Debug.Log("アプリ情報チェック");
        }, null);
    }
}
