/*
 * Runs the title scene. Awake registers the static Instance, then orders and labels the mode
 * buttons from ServerSave values. Start clears static battle flags left by earlier scenes and
 * plays title music. It then opens the notice, first-tutorial, world-tour or setting dialogs
 * depending on static and saved flags, and shows the selected racket model. Buttons fade to other
 * scenes after setting the static state those scenes read, such as tutorial number and menu. The
 * debug methods change save data directly: full reset, unlocking rackets and stages, and adding
 * currency or lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルシーン管理用クラス
/// </summary>
public class TitleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so each loaded title scene replaces it; nothing here clears it.
    /// </summary>
    public static TitleManager Instance = null;

    /// <summary>
    /// Read once in Start and cleared there, so the notice shows once per time it is set.
    /// </summary>
    public static bool Notice;

    [SerializeField]
    GameObject noticeDialog;

    [SerializeField]
    SettingManager settingManager;

    [SerializeField]
    Image titleLogo;

    [SerializeField]
    Text stageButtonText;

    [SerializeField]
    Text worldTourButtonText;

    [SerializeField]
    GameObject worldTourButton;

    [SerializeField]
    GameObject cpuBattleButton;

    [SerializeField]
    GameObject tutorialDialog;

    [SerializeField]
    GameObject exitDialog;

    [SerializeField]
    GameObject worldTourMoveDialog;

    [SerializeField]
    GameObject tutorialSelectDialog;

    [SerializeField]
    GameObject settingDialog;

    [SerializeField]
    GameObject playerRacketModel;

    [SerializeField]
    RateDialogTitle rateDialogTitle;

    #region　デバッグ用

    //  デバッグ用　プレイヤーデータ削除ボタン
    [Header("-------------デバッグ用-------------")]

    [SerializeField]
    GameObject debugUI;

    [SerializeField]
    GameObject debugChengeUI;

    [SerializeField]
    InputField stageOpenInput;


    #endregion

    void Awake()
    {
        Instance = this;

        // Runs in Awake, so button order and text are in place before Start.
        SelectButtonSet();
    }

    /// <summary>
    /// ボタン選択数で変化するものセット
    /// </summary>
    public void SelectButtonSet()
    {
        ButtonHierarchyChenge();
        ButtonTextChenge();
    }

    /// <summary>
    ///   初期化
    /// </summary>
    void Start()
    {

        OldMainManager.SetBackLock = false;

        // The back action toggles the exit dialog through BackEndDialog.
        OldMainManager.NewSceneBackAction(BackEndDialog);

        SoundManager.Volume.Bgm = 1;

        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());

        //御知らせ
        if(Notice)
        {
            noticeDialog.SetActive(true);
            Notice = false;
        }


        //デバッグ用UIの表示切り替え
        if (GameControllerBase.IsDebug)
        {
            debugUI.SetActive(true);
            debugChengeUI.SetActive(true);
        }
        else
        {
            debugUI.SetActive(false);
            debugChengeUI.SetActive(false);
        }

        // Clears the static mode flags, so modes set by earlier scenes do not carry into the next
        // one chosen here.
        BattleSetReset();

        LanguageCheck(Language.NowLanguage);


        // A TutorialPlay value of 0 opens the first-tutorial dialog and sends tutorial number 0.
        if (SaveData.TutorialPlay == 0)
        {
            tutorialDialog.SetActive(true);
            TutorialCheck.SendTutorialNumber(0);
        }

        // Shown only after the tutorial is done. WorldTourMove is reset, so it appears once.
        if (SaveData.TutorialPlay == 1 && SaveData.WorldTourMove == 1)
        {
            Debug.Log("表示");
            worldTourMoveDialog.SetActive(true);
            SaveData.WorldTourMove = 0;
        }

        StartCoroutine(DialogRoutine());

        int racketNum = SaveData.PlayerSelectRacket;
        int racketModelNumber = RacketData.racketModlData[racketNum].racketModelNumber;
        RacketModelManager.Instance.RacketModelSet(racketModelNumber, racketNum, playerRacketModel);

        // For pen rackets, the quaternion's z component is negated. For a rotation about Z alone,
        // this reverses the angle (30° becomes -30°).
        if (RacketData.PenRacketCheck(racketModelNumber))
        {
            Quaternion angle = playerRacketModel.transform.localRotation;
            angle.z = -angle.z;
            playerRacketModel.transform.localRotation = angle;
        }

        // After a tutorial started from the select dialog ends, the setting and tutorial select
        // dialogs are opened again.
        if (TutorialCheck.OnceTutorialEnd)
        {
            TutorialCheck.OnceTutorialEnd = false;
            DialogOn(settingDialog);
            DialogOn(tutorialSelectDialog);
        }


    }

    void Update()
    {

    }

    void BattleSetReset()
    {
        EnemyRacket.aiNumberSet = false;
        GameControllerBase.firstChenge = false;
        PlayGameController.GimmickGame = false;
        GameControllerBase.StageGame = false;
        StageMst.TrainingStageCheck = false;
        GameControllerBase.LevelSelectGame = false;
        TutorialCheck.ServeTutorial = false;
    }

    void ButtonTextChenge()
    {
        // Japanese uses the JPN names from ServerSave; every other language uses the English
        // names.
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {

            stageButtonText.text = ServerSave.StageNameJPN;
            worldTourButtonText.text = ServerSave.WorldTourNameJPN;
        }
        else
        {
            stageButtonText.text = ServerSave.StageNameEng;
            worldTourButtonText.text = ServerSave.WorldTourNameEng;
        }
    }
    void ButtonHierarchyChenge()
    {
        // A value of 1 moves the world tour button first and 2 moves the CPU battle button first.
        // Other values keep the scene order.
        int number = ServerSave.TitleButtonSetNumber;

        if (number == 1)
        {
            worldTourButton.transform.SetSiblingIndex(0);
        }
        else if (number == 2)
        {
            cpuBattleButton.transform.SetSiblingIndex(0);
        }

    }

    public void GameButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());

    }

    public void StageSelectButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.StageSelect.ToString());
    }

    public void RankingButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Ranking.ToString());
    }

    public void TrainingButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.TrainingSelect.ToString());
    }

    public void ChallengeSelectButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.ChallengeSelect.ToString());
    }

    public void RacketSelectButton()
    {
        // Tells racket select to return to the title.
        RacketSelectManager.BackSceneSet(SceneName.Title);

        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }

    public void LevelSelectButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.LevelSelect.ToString());
    }

    public void PlayDataButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.PlayData.ToString());
    }

    public void OffLineBattle()
    {
        SceneChange.FadeCanvasGroup(SceneName.OffLineBattleSetting.ToString());
    }

    public void TutorialMove()
    {
        // Starts from step 0 without OnceTutorial, so the demo shows each step's own next text.
        TrainingGameController.TutorialNumber = 0;
        TrainingSelectManager.menu = TrainingGameController.TrainingMenu.Tutorial;
        SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
    }

    public void TutorialSelectMove(int number)
    {
        TrainingGameController.TutorialNumber = number;
        // OnceTutorial makes the demo show the "continue" text for the chosen step.
        TutorialCheck.OnceTutorial = true;
        TrainingSelectManager.menu = TrainingGameController.TrainingMenu.Tutorial;
        SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
    }

    public void LanguageChenge(int number)
    {
        settingManager.LanguageChenge(number);
        LanguageCheck((Language.LANGUAGE)number);
    }

    void LanguageCheck(Language.LANGUAGE language)
    {
        // Resizes the logo to its sprite's native size, then rewrites the button labels for the
        // current language.
        titleLogo.SetNativeSize();

        //ボタンテキストセット
        ButtonTextChenge();
    }

    void BackEndDialog()
    {
        // Each back press flips the exit dialog between shown and hidden.
        exitDialog.gameObject.SetActive(!exitDialog.gameObject.activeSelf);
    }

    public void DialogOn(GameObject dialogObje)
    {
        DialogActive(true, dialogObje);
    }

    public void DialogOff(GameObject dialogObje)
    {
        DialogActive(false, dialogObje);
    }

    void DialogActive(bool on, GameObject dialogObje)
    {
        OldMainManager.DialogActive(on, dialogObje);
    }

    IEnumerator DialogRoutine()
    {
        // Waits half a second before the rate check, then registers the rate dialog with
        // BackHideAdd.
        yield return new WaitForSeconds(0.5f);
        rateDialogTitle.RateCheck();

        OldMainManager.BackHideAdd(rateDialogTitle.gameObject);

    }

    // デバッグ用　プレイヤーデータ削除
    public void AllReset()
    {
        // The generated id survives the wipe: it is read first, then written back to the user and
        // save data and saved.
        var id = SaveData.GenerateId;
        PlayerPrefs.DeleteAll();
        MainManager.User.GenerateId = id;
        SaveData.GenerateId = id;
        PlayerPrefs.Save();

        int number = SaveData.PlayerSelectRacket;

        // デフォルトのラケットをプレイヤーのセーブデータにセット
        RacketModelManager.Instance.RacketIns(out number);
        RacketModelData racket = RacketData.racketModlData[number];

        // The static RacketData fields are copied from the default racket's record.
        RacketData.id = racket.racketID;
        RacketData.name = racket.name;
        RacketData.nameEng = racket.nameEng;
        RacketData.powerRank = racket.power;
        RacketData.spinRank = racket.spin;
        RacketData.staminaRank = racket.stamina;
        RacketData.controlRank = racket.control;

        RacketModelManager.Instance.RacketModelSet(racket.racketModelNumber, number, playerRacketModel);

        Language.SetLanguage();
    }

    //　デバッグ用

    public void AllRacketOpen()
    {
        for (int i = 0; i < RacketData.racketModlData.Length; i++)
        {
            SaveData.RacketOpenRecord(RacketData.racketModlData[i].racketID, 1);
        }
        Debug.Log("ラケット全開放!");
    }

    public void RankingTop()
    {
        // Sets the player's ranking number to the count of AI entries.
        SaveData.PlayerRankingNumber = EnemyAI.aiPara.Count;
    }

    public void CoinAdd()
    {
        SaveData.CoinCount += 1000;
    }

    public void PointAdd()
    {
        SaveData.PointCount += 1000;
    }

    public void LifeAdd()
    {
        LifeManager.LifeAdd(1);
    }

    public void LifeNon()
    {
        // Uses up every current life.
        LifeManager.UseLife(SaveData.LifeCount);
    }

    public void CurrencyReset()
    {
        SaveData.CoinCount = 0;
        SaveData.PointCount = 0;
    }

    // デバッグ用　デバッグモードの切り替え
    public void DebugChenge()
    {

        // Only debugUI follows the new flag; debugChengeUI stays as it was.
        GameControllerBase.IsDebug = !GameControllerBase.IsDebug;

        Debug.Log(GameControllerBase.IsDebug);

        debugUI.SetActive(GameControllerBase.IsDebug);
    }

    //　デバッグ用　テスト用ラケット選択画面に移動
    public void GlobeMove()
    {
        SceneChange.FadeCanvasGroup("TestRacketSelect");
    }

    public void PlaneCheckMove()
    {
        SceneChange.FadeCanvasGroup("PlaneCheck");
    }

    public void StageOpen()
    {
        int openStageId = 0;

        // Marks the first N stages cleared, where N is the input capped at the stage count. For
        // example, input 3 clears stageMsts[0..2] and leaves openStageId at stageMsts[2].stageID.
        // Non-integer input makes int.Parse throw.
        for (int i = 0; i < StageSelectManager.stageMsts.Length && i < int.Parse(stageOpenInput.text); i++)
        {
            SaveData.StageClearRecord(StageSelectManager.stageMsts[i].stageID, 1);
            openStageId = StageSelectManager.stageMsts[i].stageID;
        }

        // MaxClearStage is only raised, never lowered.
        if (SaveData.MaxClearStage < openStageId)
        {
            SaveData.MaxClearStage = openStageId;
        }
    }

    public void TutorialSkip()
    {
        // Marks the tutorial as played and sends tutorial number -1.
        SaveData.TutorialPlay = 1;
        TutorialCheck.SendTutorialNumber(-1);
    }
}
