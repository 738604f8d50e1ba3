/*
 * Runs the racket gacha: it draws a random racket from those still below the maximum level, opens
 * it or raises its level, charges the price, plays the draw animation and then shows the result
 * dialog. GachaContentsCheck builds the list of drawable rackets. GachaStart, PercentCalculation
 * and GachaResult all read that list. GachaStart swaps the back action for GachaSkip while the
 * animation runs. ResultAction puts the saved back action back, whether it is reached by the timed
 * coroutine or by a skip. When a racket reaches the maximum level, the list and the odds rows are
 * thrown away so that the next check rebuilds them without it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GachaManager : MonoBehaviour
{
    [SerializeField] RacketSelectManager racketSelectManager;

    [SerializeField] GameObject gachaButton;
    [SerializeField] Text useCoinText;
    [SerializeField] GameObject gachaOneMoreButton;
    [SerializeField] GameObject skipButton;

    [SerializeField] GachaPercentNode percentNodeOriginal;
    [SerializeField] Scrollbar percentScrollbar;

    [SerializeField] Image animationRacketImage;
    [SerializeField] Image resultRacketImage;
    [SerializeField] Text getRacketNameText;
    [SerializeField] Image[] levelStars;

    [SerializeField] GameObject gachaPlayDiaog;
    [SerializeField] GameObject percentcheckDiaog;
    [SerializeField] DialogOpenClose gachaResultDialog;

    [SerializeField] GameObject gachaAnimation;
    [SerializeField] GameObject coinShopDialog;

    [SerializeField] GameObject[] rarityEffects;
    [SerializeField] Sprite[] rarityStars;

    //演出中は戻るアクションをスキップに入れ替えるため、元の戻るアクションを保持しておく
    System.Action managerBackAction;

    RacketModelData[] racketDatas;
    int maxLevel = 9;
    /// <summary>
    /// Set by RacketLevelUp when a racket reaches maxLevel. GachaResult then uses it to rebuild the
    /// availability state and clear the cached lists.
    /// </summary>
    bool gachaResetCheck;
    int useCoin = 50;

    //ガチャ対象となるラケット番号のリスト
    List<int> gachaNumberList = new List<int>();
    /// <summary>
    /// These are odds rows cloned from percentNodeOriginal. Row i shows gachaNumberList[i], so both
    /// lists are cleared together to keep their lengths in step.
    /// </summary>
    List<GachaPercentNode> percentList = new List<GachaPercentNode>();
    /// <summary>
    /// Keeps the drawn index so that GachaSkip can show the same result that the timed coroutine
    /// would have shown.
    /// </summary>
    int skipRacketNumber;
    Coroutine resultCoroutine;

    private void Awake()
    {
        // maxLevel and racketDatas must be filled in before GachaPlayCheck runs, because it reads
        // both of them.
        maxLevel = RacketData.maxLevel;
        racketDatas = RacketData.racketModlData;
        GachaPlayCheck();
    }

    //ガチャ関連の画像やボタン表示、表示するコンテンツがあるか確認
    void GachaPlayCheck()
    {
        // Becomes true at the first gacha-type racket below maxLevel. If none is found, both draw
        // buttons are hidden.
        bool canDraw = false;

        for (int i = 0; i < racketDatas.Length; i++)
        {
            //ガチャ対象のラケットに最大レベル未満のものがあるかを確認
            if (racketDatas[i].getType == 1)
                if(SaveData.RacketLevelLoad(racketDatas[i].racketID) < maxLevel)
                {
                    canDraw = true;
                    break;
                }
        }
        
        if (canDraw == false)
        {
            gachaButton.SetActive(false);
            gachaOneMoreButton.SetActive(false);
        }
        else
        {
            // The displayed price comes from ServerSave.GachaPrice, and GachaStart charges that
            // same value.
            useCoin = ServerSave.GachaPrice;
            useCoinText.text = useCoin.ToString();
        }
    }

    //ガチャに表示するコンテンツがあるかどうかの確認
    void GachaContentsCheck()
    {
        //確認用リストにデータが無ければ全ラケットのデータを確認して最大レベル未満のラケットをリストに登録していく
        if(gachaNumberList.Count == 0)
        for (int i = 0; i < racketDatas.Length; i++)
        {
                if (racketDatas[i].getType == 1)
                    if (SaveData.RacketLevelLoad(racketDatas[i].racketID) < maxLevel)
                    {
                        // Each entry is stored as racketID - 1 because it is later used directly
                        // as an index into racketDatas. For example, racketID 5 is stored as 4.
                        gachaNumberList.Add(racketDatas[i].racketID - 1);
                    }
        }
        //コイン20,000枚以上ならスキップボタンともう一回ボタンを非表示にする
        if(SaveData.CoinCount >= 20000 && !GameControllerBase.IsDebug)
        {
            skipButton.SetActive(false);
            gachaOneMoreButton.SetActive(false);
        }
    }

    /// <summary>
    /// gachaNumberList must hold at least one entry. GachaPlayDialogOn and GahcaOneMore fill it
    /// through GachaContentsCheck before a draw. Random.Range with ints excludes the upper bound,
    /// so with 4 entries the pick is 0 to 3.
    /// </summary>
    public void GachaStart()
    {
        //当選するラケットを抽選
        int racketNumber  = Random.Range(0, gachaNumberList.Count);

        //当選した番号から該当するラケットのIDを作成し、所持情報を更新
        racketNumber = gachaNumberList[racketNumber];
        int racketID = racketDatas[racketNumber].racketID;
        // An open flag of 0 means the racket is not owned yet, so it is unlocked. Otherwise its
        // level goes up by one.
        if (SaveData.RacketOpenLoad(racketID) == 0)
        {
            NewRacketGet(racketNumber, racketID);
        }
        else
        {
            RacketLevelUp(racketNumber, racketID);
        }
        //ガチャの価格分をコイン数から減算
        SaveData.CoinCount -= ServerSave.GachaPrice;
        
        gachaAnimation.SetActive(true);

        //スキップのためアクションを入れ替えて演出を起動
        managerBackAction = OldMainManager.GetBackAction();
        // The previous back action is stored first, so that ResultAction can restore it once the
        // animation ends or is skipped.
        OldMainManager.SetBackAction(GachaSkip);
        // The level is read back after NewRacketGet or RacketLevelUp has saved it, so the log gets
        // the new level. The coin balance has already had the price removed.
        GachaResult(racketNumber, racketID, SaveData.RacketLevelLoad(racketID));

        skipRacketNumber = racketNumber;
    }

    public void GahcaOneMore()
    {
        // The result dialog is closed and the list is rebuilt first, because a reset in
        // GachaResult may have emptied it.
        OldMainManager.DialogActive(false, gachaResultDialog.gameObject);
        GachaContentsCheck();
        GachaStart();
    }

    public void PercentCheck()
    {
        PercentCalculation();
        PercentCheckDialogOn();
    }

    //基本計算
    void PercentCalculation()
    {
        percentNodeOriginal.gameObject.SetActive(false);
        // The equal share is truncated to three decimals. With 3 rackets, 100/3 = 33.3333 becomes
        // floor(33333.33)/1000 = 33.333, shown as "33.333%".
        float per = 100f / gachaNumberList.Count;
        per = Mathf.Floor(per * 1000) / 1000;
        string percent = per.ToString() + "%";
        string racketName = string.Empty;

        if(percentList.Count == 0)
        for (int i = 0; i < gachaNumberList.Count; i++)
        {
            // Rows are cloned only while percentList is empty, so repeated checks reuse the same
            // rows. The template itself stays hidden.
            GachaPercentNode node = Instantiate(percentNodeOriginal);
            node.transform.SetParent(percentNodeOriginal.transform.parent);
            node.transform.localScale = new Vector3(1, 1, 1);
            percentList.Add(node);
        }

        for (int i = 0; i < percentList.Count; i++)
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                racketName = racketDatas[gachaNumberList[i]].name;
            }
            else
            {
                racketName = racketDatas[gachaNumberList[i]].nameEng;
            }

            percentList[i].PercentSet(racketName, percent);
            percentList[i].gameObject.SetActive(true);
        }

        StartCoroutine(PercentCalculationScrollSet());

    }

    /// <summary>
    /// Waits one frame so that the scrollbar value is applied after the newly activated rows have
    /// been laid out.
    /// </summary>
    IEnumerator PercentCalculationScrollSet()
    {
        yield return null;
        percentScrollbar.value = 1f;
    }

    //新規ラケットの場合の処理
    void NewRacketGet(int racketNumber, int racketID)
    {
        // Marks the racket as owned. A new racket shows no level stars, so every star is hidden.
        SaveData.RacketOpenRecord(racketID, 1);
        Debug.Log(racketID + "番のラケットを新しく獲得");

        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            // The localized text goes after the Japanese name but before the English name, to
            // match each language's word order.
            getRacketNameText.text = racketDatas[racketNumber].name + Localization.GetText("167");
        }
        else
        {
            getRacketNameText.text = Localization.GetText("167") + racketDatas[racketNumber].nameEng;
        }
        
        for (int i = 0; i < levelStars.Length; i++)
        {
            levelStars[i].gameObject.SetActive(false);
        }
    }

    //レベルアップした場合の処理
    void RacketLevelUp(int racketNumber, int racketID)
    {
        // The new level is the saved level plus one, and it is saved right away. For example,
        // level 8 becomes 9, which reaches a maxLevel of 9 and sets gachaResetCheck.
        int level = SaveData.RacketLevelLoad(racketID) + 1;
        SaveData.RacketLevelRecord(racketID, level);

        if (level >= maxLevel)
        {
            gachaResetCheck = true;
        }

        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            getRacketNameText.text = racketDatas[racketNumber].name + "の星が増えました";
        }
        else
        {
            getRacketNameText.text = "The number of stars in the " + racketDatas[racketNumber].nameEng + " has increased";
        }

        for (int i = 0; i < levelStars.Length; i++)
        {
            // The first level-many stars are shown using the sprite for the racket's rarity. With
            // level 3, stars 0 to 2 show and the rest are hidden.
            if(i < level)
            {
                levelStars[i].sprite = rarityStars[racketDatas[racketNumber].rarity];
                levelStars[i].gameObject.SetActive(true);
            }
            else
            {
                levelStars[i].gameObject.SetActive(false);
            }
        }
    }

    void GachaResult(int racketNumber, int racketID, int racketLevel)
    {
        RacketModelManager.Instance.RacketImageSet(racketNumber, animationRacketImage);
        RacketModelManager.Instance.RacketImageSet(racketNumber, resultRacketImage);
        GachaPlayDialogOff();
        PercentCheckDialogOff();

        // The handle is kept so that GachaSkip can stop this coroutine before it shows the result
        // a second time.
        resultCoroutine = StartCoroutine(ResultActive(racketNumber));

        SendResult(racketID, racketLevel);

        // PlayerPrefs.Save writes any pending PlayerPrefs changes to disk right after the draw.
        PlayerPrefs.Save();

        if (gachaResetCheck)
        {
            // Re-checks whether any racket can still be drawn, which may hide the buttons. The
            // rows and the list are then discarded so that the next GachaContentsCheck and
            // PercentCalculation rebuild them without the maxed racket.
            GachaPlayCheck();
            
            for (int i = 0; i < percentList.Count; i++)
            {
                Destroy(percentList[i].gameObject);
            }
            
            percentList = new List<GachaPercentNode>();
            gachaNumberList = new List<int>();
        }
    }

    IEnumerator ResultActive(int racketNumber)
    {
        // Waits 3.1 seconds for the draw animation, then shows the result unless GachaSkip has
        // already stopped this.
        yield return new WaitForSeconds(3.1f);
        ResultAction(racketNumber);
    }

    public void GachaSkip()
    {
        // Stops the pending coroutine, then shows the result at once using the index saved in
        // GachaStart.
        StopCoroutine(resultCoroutine);
        ResultAction(skipRacketNumber);
    }

    void ResultAction(int racketNumber)
    {
        GachaResultDialogOn();
        gachaAnimation.SetActive(false);
        // Restores the back action that was replaced in GachaStart.
        OldMainManager.SetBackAction(managerBackAction);

        for (int i = 0; i < rarityEffects.Length; i++)
        {
            // Only the effect whose index equals the racket's rarity is enabled.
            if (i == racketDatas[racketNumber].rarity)
            {
                rarityEffects[i].SetActive(true);
            }
            else
            {
                rarityEffects[i].SetActive(false);
            }
        }

        SoundManager.PlaySe(SoundName.Se.SE_Gacha_3);

        //ラケット選択画面からの起動だった場合の処理
        if (racketSelectManager != null)
        {
            RacketSelectAction(racketNumber);
        }
    }

    void RacketSelectAction(int racketNumber)
    {
        racketSelectManager.RacketCountCheck();
        racketSelectManager.RacketSelectSet(racketNumber);
        racketSelectManager.TouchScrollSet(racketNumber);
    }

    void SendResult(int racketID, int racketLevel)
    {
        // The play count is increased before it is read, so the first draw logs 1.
        SaveData.GachaPlayCount++;
        int gachaCount = SaveData.GachaPlayCount;
        string scene = SceneManager.GetActiveScene().name;
        string system = Application.systemLanguage.ToString();
        int getCoin = SaveData.CoinCount;

        //ガチャ実行のログ
        JALNEDOR.GameHistory.InsertGacha(racketID, racketLevel, gachaCount, getCoin, scene, system);

        //ガチャ価格分のダイアモンド消費を記録
        JALNEDOR.GameHistory.InsertDiamondUse("ガチャ", 4, ServerSave.GachaPrice, getCoin, racketID);
    }

    public void GachaPlayDialogOn()
    {
        GachaContentsCheck();
        DialogActive(true, gachaPlayDiaog);
    }

    public void GachaPlayDialogOff()
    {
        DialogActive(false, gachaPlayDiaog);
    }

    public void PercentCheckDialogOn()
    {
        DialogActive(true, percentcheckDiaog);
    }

    public void PercentCheckDialogOff()
    {
        DialogActive(false, percentcheckDiaog);
    }

    public void GachaResultDialogOn()
    {
        DialogActive(true, gachaResultDialog.gameObject);
    }

    public void GachaResultDialogOff()
    {
        // Closing alone does not remove the dialog from the back-action queue, so it is removed
        // here by its object name.
        gachaResultDialog.Close();
        //戻るアクションの列から除外する
        OldMainManager.BackHideReMove(gachaResultDialog.gameObject.name);
    }

    void DialogActive(bool on, GameObject dialogObje)
    {
        OldMainManager.DialogActive(on, dialogObje);
    }
}
