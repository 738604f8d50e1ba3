/*
 * Fills the result screen after a match against the CPU and, on a player win, runs the medal
 * award. ResultStart picks the win or lose panel with its score objects and label, sets the coin
 * hint, calls the base, then writes the CPU level into the chosen label and starts MedalCheck.
 * OnEnable hides the next-level button when no later level exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALNEDOR;

public class CPUBattleResult : Result {

    /// <summary>
    /// Element 0 shows when setCount is below 3 and element 1 when it is below 2, so at least two
    /// entries are needed; setCount 2 shows only element 0, and 3 or more shows none.
    /// </summary>
    [SerializeField]
    private GameObject[] winScors;

    [SerializeField]
    private GameObject[] losScors;

    [SerializeField]
    private Text winEnemylabel;

    [SerializeField]
    private Text losEnemylabel;

    [SerializeField]
    private GameObject winNextLevelButton;

    [SerializeField]
    private GameObject videoCheckButton;

    [SerializeField]
    private Text needCoinText;

    [SerializeField]
    private GameObject videoEndDialog;

    private void OnEnable()
    {
        MaxLevelCheck();
    }

    protected Text label;

    [SerializeField]
    private GameObject winUI,loseUI;

    [SerializeField] private GameObject medalGetDialog;
    [SerializeField] private GameObject medalDialogParent;
    [SerializeField] private GameObject[] medalImages;
    [SerializeField] private GameObject touchArea;
    [SerializeField] private GameObject buttonsParent;

    public override void ResultStart(bool winIsPlayer,int setCount) {
        GameObject[] scorsObj = winScors;
        label = winEnemylabel;
        if (winIsPlayer)
        {
            winUI.SetActive(true);
        }
        else
        {
                loseUI.SetActive(true);
                scorsObj = losScors;
                label = losEnemylabel;
        }

        if (setCount < 3 && scorsObj != null)
        {
            scorsObj[0].SetActive(true);
            if (setCount < 2)
            {
                scorsObj[1].SetActive(true);
            }
        }

        if (winIsPlayer)
        {
            // Coins still missing to the next multiple of 50: 47 coins gives 3 and 100 coins gives
            // 50. The video button shows only when 5 or fewer are missing, which the 5 coins from
            // GetReward cover.
            int needCoin = 50 - SaveData.CoinCount % 50;
            bool active = false;
            if(needCoin <= 5)
            {
                active = true;
            }
            videoCheckButton.SetActive(active);

            if(Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                needCoinText.text = "ガチャまでコイン" + needCoin + "枚です!";
            }
            else
            {
                needCoinText.text = "Can play gacha with " + needCoin + " coins!";
            }
        }

        base.ResultStart(winIsPlayer, setCount);

        // setNumber is zero-based, so 4 is shown as LV.5, and the same level goes to MedalCheck.
        int level = EnemyRacket.setNumber + 1;
        label.text = "CPU" +  "    " + "LV." + level.ToString();

        if (winIsPlayer)
        {
            StartCoroutine(MedalCheck(level));
        }
    }

    /// <summary>
    /// The saved value is a medal count from 0 to 3, and difficulty 0, 1 or 2 earns 1, 2 or 3
    /// medals. It stops at once when three are held or this difficulty was already cleared.
    /// Example: a count of 1 with difficulty 2 records 3 and adds to the per-medal totals for
    /// indices 1 and 2 only.
    /// </summary>
    private IEnumerator MedalCheck(int level)
    {
        var clearCheck = SaveData.LevelSelectClearLoad(level);
        var difficulty = LevelSelectManager.GetDifficulty;
        if (clearCheck >= 3 || difficulty < clearCheck) yield break;
        
        buttonsParent.SetActive(false);
        var getMedal = 0;
        if (difficulty >= 2 && clearCheck <= 2) {
            SaveData.LevelSelectClearRecord(level,3);
            getMedal = 3;
        }
        else if (difficulty >= 1 && clearCheck <= 1) {
            SaveData.LevelSelectClearRecord(level,2);
            getMedal = 2;
        }
        else if (difficulty >= 0 && clearCheck <= 0) {
            SaveData.LevelSelectClearRecord(level,1);
            getMedal = 1;
        }
        for (var i = 0; i < getMedal; i++) {
            //クリアしたメダル枚数を加算、クリアした項目なら加算しない
            if (i >= clearCheck)  SaveData.MedalCountSaveRecord(i, SaveData.MedalCountSaveLoad(i) + 1);
        }
        
        // The buttons stay hidden for the whole sequence: 4 s, then the medals, 1 s, then
        // touchArea, 4 s more, then the dialog closes and the buttons return.
        medalGetDialog.SetActive(true);
        yield return new WaitForSeconds(4f);
        if (getMedal > 0) {
            medalDialogParent.SetActive(true);
            //メダルの表示変更
            for (var i = 0; i < medalImages.Length; i++) {
                // Only newly earned medals light up: getMedal 3 with clearCheck 1 shows images 1
                // and 2 and leaves image 0 off.
                medalImages[i].SetActive((getMedal > i && i >= clearCheck));
            }
        }
        PlayerPrefs.Save();

        yield return new WaitForSeconds(1f);
        touchArea.SetActive(true);
        yield return new WaitForSeconds(4f);
        medalGetDialog.SetActive(false);
        buttonsParent.SetActive(true);
    }

    private void MaxLevelCheck()
    {
        // Hidden on the last EnemyAI.aiPara entry in a normal game, or once the stage number
        // reaches the stage list length in a stage game.
        if ((!GameControllerBase.StageGame && EnemyRacket.setNumber == EnemyAI.aiPara.Count - 1)
            ||
            (GameControllerBase.StageGame && StageMst.StageNumCheck >= StageSelectManager.stageMsts.Length))
        {
            winNextLevelButton.SetActive(false);
        }
    }

    public void VideoCheck()
    {
        AdReward.Instance.RewardStart(GetReward, SoundMuteSet, VideoCloseAction);
    }

    protected override void GetReward()
    {
        SaveData.CoinCount += 5;
        videoEndDialog.SetActive(true);
        base.GetReward();
    }
}
