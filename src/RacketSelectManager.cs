/*
 * Drives the racket selection screen. Initialize clones one list node per entry of
 * RacketData.racketModlData, unlocks owned rackets and darkens the others, then scrolls to the
 * saved racket and shows its model. Node taps call RacketSelect or NotRacketSelect, which store
 * racketNumber and nonRacketSet and redraw the name, stars and stat meters through TextWrite.
 * Select later reads those two fields and either opens a how-to-get dialog or writes the racket
 * into SaveData and RacketData. Each frame, Update advances every node, the scroll started by
 * TouchScrollSet and the model viewer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RacketSelectManager : MonoBehaviour
{
    /// <summary>
    /// Index into racketModelDatas of the racket last tapped; Select and SelectRacketStartAdd act
    /// on it.
    /// </summary>
    int racketNumber = 0;
    public int RacketNumber { set { racketNumber = value; } }
    RacketModelData[] racketModelDatas;
    [SerializeField] RacketSelectParameter racketNodeOriginal;
    [SerializeField] Scrollbar scrollbar;
    [SerializeField] List<RacketSelectParameter> nodeClones;
    [SerializeField] float scrollSpeed = 1f;
    [SerializeField] CheckModelMove checkModelMove;
    /// <summary>
    /// Index of the model ModelCheck last loaded; -1 at start so the first call always loads, and
    /// SelectRacketStartAdd sets 1000 to force a reload.
    /// </summary>
    int racketSelectNumber = -1;

    /// <summary>
    /// 選択中の番号
    /// </summary>
    public int selectNodeNumber;

    [SerializeField] Text haveRacketCountText;

    //  テキスト
    [SerializeField] Text nameText_Blue;
    [SerializeField] Text nameText_White;
    [SerializeField] GameObject starParent;
    [SerializeField] Image[] starImages;
    [SerializeField] Image powerMeter;
    [SerializeField] Image spinMeter;
    [SerializeField] Image staminaMeter;
    [SerializeField] Image controlMeter;
    [SerializeField] Image powerUPMeter;
    [SerializeField] Image spinUPMeter;
    [SerializeField] Image staminaUPMeter;
    [SerializeField] Image controlUPMeter;
    [SerializeField] GameObject[] locks;
    [SerializeField] GameObject[] rarityIcons;
    [SerializeField] Sprite[] rarityStars;
    /// <summary>
    /// True while the tapped racket is not owned, which makes Select open a dialog instead of
    /// equipping it.
    /// </summary>
    bool nonRacketSet;

    [SerializeField] GameObject nonRacketSelectDialog;
    [SerializeField] GameObject nonGachaRacketSelectDialog;

    bool touchScroll = false;
    /// <summary>
    /// タッチスクロールしているかどうかのフラグ
    /// </summary>
    public bool TouchScroll { get { return touchScroll; } }
    /// <summary>
    /// Lerp factor from 0 to 1 between scrollStartvalue and scrollEndvalue while touchScroll is
    /// true.
    /// </summary>
    float scrollTime = 0;
    float scrollStartvalue = 0;
    float scrollEndvalue = 0;

    [SerializeField] GameObject debugObje;

    void Start()
    {
        OldMainManager.NewSceneBackAction(TitleButton);
        Initialize();
    }

    // Update is called once per frame
    void Update ()
    {
        for(int i = 0; i < nodeClones.Count; i++)
        {
            nodeClones[i].NodeUpdate();
        }

        if(touchScroll)
        {
            // With scrollSpeed 1 the move takes one second; with 2 it takes half a second. Lerp
            // clamps, so by the time scrollTime passes 1 the scrollbar already sits on the end
            // value.
            scrollTime += Time.deltaTime * scrollSpeed;
            scrollbar.value = Mathf.Lerp(scrollStartvalue, scrollEndvalue, scrollTime);
            if(scrollTime >= 1)
            {
                touchScroll = false;
                scrollTime = 0;
            }
        }

        checkModelMove.CheckModelMoveUpdate();
    }

    void Initialize()
    {
        SoundManager.Volume.Bgm = 1;
        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());
        if(!GameControllerBase.IsDebug)
        {
            debugObje.SetActive(false);
        }
        else
            debugObje.SetActive(true);

        // Nodes are created in array order, so a node's list index equals its data index, which
        // ScrollSet, RacketSelectSet and SelectAction rely on.
        racketModelDatas = RacketData.racketModlData;
        racketNumber = SaveData.PlayerSelectRacket;
        // The template stays hidden and only its clones are shown.
        racketNodeOriginal.gameObject.SetActive(false);
        int ownedCount = 0;
        for(int i = 0; i < racketModelDatas.Length; i++)
        {
            RacketSelectParameter nodeClone = Instantiate(racketNodeOriginal);
            nodeClone.transform.SetParent(racketNodeOriginal.transform.parent);
            // SetParent keeps the world scale by default, so the local scale is reset to 1 to
            // match the template's layout.
            nodeClone.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            RacketModelManager.Instance.RacketImageSet(i, nodeClone.racketImage);
            nodeClone.SetManager = this;
            nodeClones.Add(nodeClone);
            nodeClone.InsSet(i, RacketData.racketModlData[i].rarity);
            bool open = false;

            // A stored value of exactly 1 means owned; any other value counts as locked.
            if(SaveData.RacketOpenLoad(racketModelDatas[i].racketID) == 1)
                open = true;

            if(open)
            {
                RacketSelectSet(i);
                ownedCount++;
            }
            else
            {
                NonHaveRacketSet(nodeClone, i);
            }

            nodeClone.gameObject.SetActive(true);
        }

        // ScrollSet waits one frame before it writes the scrollbar and marks the saved racket's
        // node.
        StartCoroutine(ScrollSet(SaveData.PlayerSelectRacket));

        ModelCheck(racketNumber);

        RacketCountCheck();
    }

    /// <summary>
    /// 保有済みラケットの数を確認する。
    /// </summary>
    public void RacketCountCheck()
    {
        int count = 0;
        for(int i = 0; i < racketModelDatas.Length; i++)
        {
            if(SaveData.RacketOpenLoad(racketModelDatas[i].racketID) == 1)
                count++;
        }

        // Two-digit counts after the localized label, e.g. 7 owned of 30 gives "07/30".
        haveRacketCountText.text = Localization.GetText("166") + " " + count.ToString("00") + "/" + racketModelDatas.Length.ToString("00");
    }

    public IEnumerator ScrollSet(int number)
    {
        yield return null;
        // Maps the index to a reversed scrollbar value: with 11 rackets, index 0 gives 10/10 = 1,
        // index 5 gives 0.5 and index 10 gives 0.
        scrollbar.value = (racketModelDatas.Length - 1 - number) / (float)(racketModelDatas.Length - 1);
        nodeClones[number].selectOn.SetActive(true);
    }

    public void TouchScrollSet(int number)
    {
        touchScroll = true;
        scrollTime = 0;
        scrollStartvalue = scrollbar.value;
        // Same mapping as ScrollSet, but only the target is stored here; Update performs the move.
        scrollEndvalue = (racketModelDatas.Length - 1 - number) / (float)(racketModelDatas.Length - 1);

        RacketModelData racket = racketModelDatas[number];

        string name = racket.name;
        if(Language.NowLanguage != Language.LANGUAGE.Japanese)
            name = racket.nameEng;

        TextWrite(name, racket.power, racket.spin, racket.stamina, racket.control, racket.getType
            , SaveData.RacketLevelLoad(racket.racketID), racket.powerUPVolume, racket.spinUPVolume, racket.staminaUPVolume, racket.controlUPVolume);
    }

    /// <summary>
    /// ラケットの開放
    /// </summary>
    /// <param name="number"></param>
    public void RacketSelectSet(int number)
    {
        RacketSelectParameter racket = nodeClones[number];
        racket.racketImage.color = Color.white;
        racket.lockImage.SetActive(false);
        racket.setOn = true;
    }

    /// <summary>
    /// 未開放ラケットのステージを確認する
    /// </summary>
    /// <param name="racket"></param>
    /// <param name="racketNumber"></param>
    void NonHaveRacketSet(RacketSelectParameter racket, int racketNumber)
    {
        // getType 0 marks rackets unlocked by play; every other type is handled as a gacha racket.
        if(racketModelDatas[racketNumber].getType == 0)
        {
            // count is this racket's position among the getType 0 rackets before it, used as the
            // index into UnLockNumber and UnLockNumberStage; if rackets 0, 2 and 3 are getType 0,
            // racket 3 gets 2.
            int count = 0;
            for(int i = 0; i < racketNumber; i++)
            {
                if(racketModelDatas[i].getType == 0)
                    count++;
            }

            // Counts back from the end of EnemyAI.aiPara: with 20 entries and an UnLockNumber of
            // 5, the result is 20 - 4 = 16.
            int enemyNumber = EnemyAI.aiPara.Count - (RacketData.UnLockNumber[count] - 1);
            int stageNub = RacketData.UnLockNumberStage[count];
            racket.NonSelectOpenRacket(enemyNumber, stageNub);
        }
        else
        {
            racket.NonSelectGachaRacket();
        }

        racket.setOn = false;
        // Locked rackets are drawn nearly black; RacketSelectSet restores white when they are
        // unlocked.
        racket.racketImage.color = new Color(0.1f, 0.1f, 0.1f, 1);
    }

    public void RacketSelect(int number)
    {
        nonRacketSet = false;
        if(racketNumber != number)
        {
            racketNumber = number;
        }

        RacketModelData racket = racketModelDatas[number];

        string name = racket.name;
        if(Language.NowLanguage != Language.LANGUAGE.Japanese)
            name = racket.nameEng;

        TextWrite(name, racket.power, racket.spin, racket.stamina, racket.control, racket.getType
            , SaveData.RacketLevelLoad(racket.racketID), racket.powerUPVolume, racket.spinUPVolume, racket.staminaUPVolume, racket.controlUPVolume);
    }

    public void NotRacketSelect(int number)
    {
        nonRacketSet = true;
        if(racketNumber != number)
        {
            racketNumber = number;
        }

        // A locked racket gets a placeholder name, zero stats and level 0, and nonSelect hides the
        // stars and shows the lock overlays.
        TextWrite("???????", 0, 0, 0, 0, racketModelDatas[number].getType, 0, 0, 0, 0, 0, true);
    }

    public void TextWrite(string name, float power, float spin, float stamina, float control, int getType, int level, float powerUPVolume, float spinUPVolume, float staminaUPVolume, float controlUPVolume, bool nonSelect = false)
    {
        nameText_Blue.text = name;
        nameText_White.text = name;

        // Power and spin meters are divided by PowerMaxRank, stamina and control by
        // StaminaMaxRank.
        float powerMaxVolume = RacketData.PowerMaxRank;
        float controlMaxVolume = RacketData.StaminaMaxRank;

        if(getType == 0 || nonSelect)
            starParent.SetActive(false);
        else
        {
            starParent.SetActive(true);
            for(int i = 0;i < starImages.Length; i++)
            {
                // Star i shows when level > i, so level 3 lights the first three stars.
                starImages[i].gameObject.SetActive(level > i);
            }
        }

        powerMeter.fillAmount = power / powerMaxVolume;
        spinMeter.fillAmount = spin / powerMaxVolume;
        staminaMeter.fillAmount = stamina / controlMaxVolume;
        controlMeter.fillAmount = control / controlMaxVolume;

        // The UP meters show the stat plus the level bonus: power 40, level 2 and powerUPVolume 5
        // against a maximum of 100 give 0.5, against a base meter of 0.4. A negative level empties
        // them.
        if(level >= 0)
        {
            powerUPMeter.fillAmount = (power + (level * powerUPVolume)) / powerMaxVolume;
            spinUPMeter.fillAmount = (spin + (level * spinUPVolume)) / powerMaxVolume;
            staminaUPMeter.fillAmount = (stamina + (level * staminaUPVolume)) / controlMaxVolume;
            controlUPMeter.fillAmount = (control + (level * controlUPVolume)) / controlMaxVolume;
        }
        else
        {
            powerUPMeter.fillAmount = 0;
            spinUPMeter.fillAmount = 0;
            staminaUPMeter.fillAmount = 0;
            controlUPMeter.fillAmount = 0;
        }

        for(int i = 0; i < locks.Length; i++)
        {
            locks[i].SetActive(nonSelect);
        }
    }

    /// <summary>
    /// 選択済みラケットをプレイヤーに反映する
    /// </summary>
    public void Select()
    {
        SelectCheckAction(nonRacketSet, racketNumber);
    }

    public void Select(bool nonSelect, int number)
    {
        SelectCheckAction(nonSelect, number);
    }

    void SelectCheckAction(bool nonSelect, int racketNumber)
    {
        // An unowned racket is never equipped; which dialog opens depends on whether it is a
        // play-unlock or a gacha racket.
        if(nonSelect)
        {
            if(racketModelDatas[racketNumber].getType == 0)
                NonRacketSelectDialogOn();
            else
                NonGachaRacketSelectDialogOn();

            return;
        }

        SelectAction(racketNumber); 
    }

    public void SelectAction(int number)
    {
        // Stores the choice in SaveData, copies the name and the level-adjusted stats into the
        // static RacketData fields, then moves the selection marker to this node alone.
        SaveData.PlayerSelectRacket = number;
        SaveData.UseRacket = racketModelDatas[number].racketID;
        RacketData.id = racketModelDatas[number].racketID;
        RacketData.name = racketModelDatas[number].name;
        RacketData.nameEng = racketModelDatas[number].nameEng;
        int level = SaveData.RacketLevelLoad(RacketData.id);
        RacketData.powerRank = racketModelDatas[number].power + (level * racketModelDatas[number].powerUPVolume);
        RacketData.spinRank = racketModelDatas[number].spin + (level * racketModelDatas[number].spinUPVolume);
        RacketData.staminaRank = racketModelDatas[number].stamina + (level * racketModelDatas[number].staminaUPVolume);
        RacketData.controlRank = racketModelDatas[number].control + (level * racketModelDatas[number].controlUPVolume);

        for(int i = 0; i < nodeClones.Count; i++)
        {
            nodeClones[i].selectOn.SetActive(false);
        }
        nodeClones[number].selectOn.SetActive(true);
    }

    //  モデルを切り替える場合に数字が異なればモデルを切り替える。
    public void ModelCheck(int number, bool have = true)
    {
        // Returns early while the model viewer is inactive and leaves racketSelectNumber
        // unchanged, so a later call still loads the model.
        if(!checkModelMove.gameObject.activeSelf)
            return;

        if(racketSelectNumber == number)
            return;

        racketSelectNumber = number;

        int rarity = racketModelDatas[racketSelectNumber].rarity;
        for(int i = 0; i < rarityIcons.Length; i++)
        {
            if(i == rarity)
                rarityIcons[i].SetActive(true);
            else
                rarityIcons[i].SetActive(false);
        }

        // Every star takes the sprite for this rarity, so rarityStars must have an entry for each
        // rarity value.
        for(int i = 0; i < starImages.Length; i++)
        {
            starImages[i].sprite = rarityStars[rarity];
        }

        int body = racketModelDatas[racketSelectNumber].racketModelNumber;

        // The ownership flag is passed to RacketModelManager inverted.
        RacketModelManager.Instance.RacketModelSet(body, racketSelectNumber, checkModelMove.GetRacketModelParent, !have, false);
        checkModelMove.PosChenge(body);
    }

    /// <summary>
    /// Stays null unless BackSceneSet is called, and then TitleButton returns to that scene instead
    /// of Title; being static, it outlives this screen.
    /// </summary>
    static string BackScene = null;
    public static void BackSceneSet(SceneName sceneName)
    {
        BackScene = sceneName.ToString();
    }

    //  タイトルに戻る。
    public void TitleButton()
    {
        if(BackScene == null)
            SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
        else
            SceneChange.FadeCanvasGroup(BackScene);
    }

    public void NonRacketSelectDialogOn()
    {
        DialogActive(true, nonRacketSelectDialog);
    }

    public void NonRacketSelectDialogOff()
    {
        DialogActive(false, nonRacketSelectDialog);
    }

    public void NonGachaRacketSelectDialogOn()
    {
        DialogActive(true, nonGachaRacketSelectDialog);
    }

    public void NonGachaRacketSelectDialogOff()
    {
        DialogActive(false, nonGachaRacketSelectDialog);
    }

    void DialogActive(bool on, GameObject dialogObje)
    {
        OldMainManager.DialogActive(on, dialogObje);
    }

    /// <summary>
    /// すべてのラケットを獲得
    /// </summary>
    public void AllRacketOpen()
    {
        // Marks every racket as owned in SaveData and unlocks its node; GetNumber gives each
        // node's data index.
        for(int i = 0; i < nodeClones.Count; i++)
        {
            SaveData.RacketOpenRecord(racketModelDatas[nodeClones[i].GetNumber].racketID, 1);
            RacketSelectSet(nodeClones[i].GetNumber);
        }
        Debug.Log("ラケット全開放!");
    }

    public void SelectRacketStartAdd()
    {
        // An unowned racket is recorded as owned and unlocked, and racketSelectNumber is moved off
        // the current index so ModelCheck reloads it as owned. An owned gacha racket gains one
        // level, up to RacketData.maxLevel. An owned play-unlock racket returns before the redraw.
        if(nonRacketSet)
        {
            SaveData.RacketOpenRecord(racketModelDatas[racketNumber].racketID, 1);
            RacketSelectSet(nodeClones[racketNumber].GetNumber);
            racketSelectNumber = 1000;
            ModelCheck(racketNumber);
            nonRacketSet = false;
        }
        else
        {
            if(racketModelDatas[racketNumber].getType == 0)
                return;

            int level = SaveData.RacketLevelLoad(racketModelDatas[racketNumber].racketID);
            if(level < RacketData.maxLevel)
            {
                level++;
                SaveData.RacketLevelRecord(racketModelDatas[racketNumber].racketID, level);
            }
        }

        // Redraws using the level read back from SaveData, so the stars and meters show the new
        // state.
        RacketModelData racket = racketModelDatas[racketNumber];

        string name = racket.name;
        if(Language.NowLanguage != Language.LANGUAGE.Japanese)
            name = racket.nameEng;

        TextWrite(name, racket.power, racket.spin, racket.stamina, racket.control, racket.getType
            , SaveData.RacketLevelLoad(racket.racketID), racket.powerUPVolume, racket.spinUPVolume, racket.staminaUPVolume, racket.controlUPVolume);
    }
}
