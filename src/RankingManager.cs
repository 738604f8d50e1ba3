/*
 * Runs the world-ranking scene. On Start it registers the back action, starts the title music and
 * builds Ranking rows for the AI entries and the player, placing the player at the slot given by
 * SaveData.PlayerRankingNumber. Each frame it updates the model viewer and every row. The centred
 * row calls RacketModelChenge to swap the shown racket and stores its enemy index in vsNumber.
 * BattleStart copies vsNumber into EnemyRacket before loading the game scene, and the dialog
 * helpers open or close the user-setting and tutorial dialogs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingManager : MonoBehaviour {

    [SerializeField]
    private GameObject rankingTutorialDialog; 

    [SerializeField]
    private VerticalLayoutGroup rankingContent;

    [SerializeField]
    private Ranking rankingNodeOriginal;

    [SerializeField]
    private Scrollbar scrollbar;

    private List<Ranking> rankingNodeList = new List<Ranking>();

    [SerializeField]
    private GameObject userSettingDialog;

    [SerializeField]
    private CheckModelMove checkModelMove;
    [SerializeField]
    private GlobeMotion globe;

    [SerializeField]
    [Space(10)]
    private GameObject debugUI;

    /// <summary>
    /// Row numbers, counted from the top, that are tied to racket unlocks; entry i pairs with
    /// racket i + 1.
    /// </summary>
    private List<int> racketOpenList = new List<int>();

    public List<int> RacketOpenList
    {
        get
        {
            return racketOpenList;
        }
        set
        {
            racketOpenList = value;
        }
    }

    public static int vsNumber = 0;
    
    /// <summary>
    /// These record the last model shown: its racket number, its lock flag and whether it was the
    /// player's. RacketModelChenge compares against them to skip rebuilds.
    /// </summary>
    private int modelCheckNumber = 0;
    private bool lockCheck = false;
    private bool playerModle;
    


    private void Start()
    {
        OldMainManager.NewSceneBackAction(TitleButton);
        SoundManager.Volume.Bgm = 1f;
        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());
        Initialize();
    }
    
    private void Initialize()
    {      
        PlayGameController.GimmickGame = false;
        GameControllerBase.StageGame = false;

        // This runs only once because the flag is set right away, and the tutorial opens only if
        // no ranking match has been played.
        if (SaveData.FirstWorldTour == 0)
        {
            SaveData.FirstWorldTour = 1;
            if (SaveData.RankingPlayCount == 0)
            {
                RankingTutorialDialogOn();
            }
        }

        UserSettingCheck();

        for(int i = 0;i< RacketData.UnLockNumber.Length;++i)
        {
            // Turns each unlock number into a row number counted from the top: with 100 AI
            // entries, unlock number 1 becomes row 100.
            RacketOpenList.Add(EnemyAI.aiPara.Count + 1 - RacketData.UnLockNumber[i]);
        }

        rankingNodeOriginal.gameObject.SetActive(false);
        RankingSet();

        if (!GameControllerBase.IsDebug)
        {
            debugUI.SetActive(false);
        }
    }

    private void Update()
    {
        checkModelMove.CheckModelMoveUpdate();
        for(int i = 0;i< rankingNodeList.Count;++i)
        {
            rankingNodeList[i].RankingNodeUpdate();
        }
    }

    private void RankingSet()
    {
        // plNum is the player's 1-based row from the top: with 100 AI entries, PlayerRankingNumber
        // 0 puts the player on row 101, the bottom.
        int plNum = EnemyAI.aiPara.Count + 1 - SaveData.PlayerRankingNumber;
        bool insert = false;
        for (int i = 0; i < EnemyAI.aiPara.Count + 1; ++i)
        {
            int setNum = i + 1;
            string name = string.Empty;
            // Rows go top to bottom while AI indices count down. Once the player is placed, later
            // rows add 1 so that no entry is skipped. Example with 3 entries and plNum 2: AI 2,
            // then the player (index 2), then AI 1, then AI 0.
            int ai = EnemyAI.aiPara.Count - (i + 1);

            bool canFight = false;
            bool isPlayer = false;
            if (setNum != plNum)
            {
                if (insert)
                {
                    ai += 1;
                    canFight = true;
                }

                // The row just above the player is the only higher row that can be fought; every
                // row below the player is opened by the insert branch.
                if (setNum == plNum - 1)
                {
                    canFight = true;
                }

                if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
                    name = EnemyAI.aiPara[ai].nameJPN;
                }
                else
                {
                    name = EnemyAI.aiPara[ai].nameENG;
                }

            }
            else
            {
                // The player's index is raised like the rows after it, except on the top row.
                if (i != 0)
                {
                    ai += 1;
                }
                insert = true;
                name = SaveData.UserName;
                canFight = false;
                isPlayer = true;
            }
          
            Ranking r = Instantiate(rankingNodeOriginal);
            r.transform.SetParent(rankingContent.transform);
            r.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            r.RankingInitialize(setNum, name, ai, canFight,isPlayer,insert);
            r.gameObject.SetActive(true);
            r.manager = this;
            rankingNodeList.Add(r);
        }

        StartCoroutine(ScrollbarSet());

    }

    /// <summary>
    /// Setting the value one frame later lets the layout group place the new rows first; for
    /// example, rank 50 of 100 entries gives 0.5.
    /// </summary>
    private IEnumerator ScrollbarSet()
    {
        yield return null;
        scrollbar.value = (float)SaveData.PlayerRankingNumber / (float)EnemyAI.aiPara.Count;
    }

    /// <summary>
    /// The globe is updated on every call, while the model is rebuilt only when the racket number
    /// or lock flag changes. A player request is ignored while the player's racket is the model
    /// shown.
    /// </summary>
    public void RacketModelChenge(int number, bool isPlayer,AIParameter.Country country,bool isLock = false)
    {
        globe.CountryCheck(country, isPlayer);
        if (modelCheckNumber == number && isLock == lockCheck)
        {
            return;
        }

        bool playerRacketSame = false;

        if (!isPlayer)
        {
            // Same number as the opponent's model already on screen, with only the lock changed:
            // modelCheckNumber is kept and playerRacketSame recolours that model.
            if(modelCheckNumber == number && playerModle == false)
            {
                playerRacketSame = true;
            }
            else
            {
                modelCheckNumber = number;
                playerModle = false;
            }
        }
        else
        {
            if (playerModle == true)
            {
                return;
            }
            modelCheckNumber = number;
            playerModle = true;
           
        }
        
        // number indexes RacketData.racketModlData, whose model number drives both building and
        // positioning.
        int modelNum = RacketData.racketModlData[number].racketModelNumber;

        RacketModelManager.Instance.RacketModelSet(modelNum, number, checkModelMove.GetRacketModelParent, isLock ,playerRacketSame);

        checkModelMove.PosChenge(modelNum);

        lockCheck = isLock;
    }

    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    public void BattleStart()
    {
        EnemyRacket.setNumber = RankingManager.vsNumber;
        EnemyRacket.aiNumberSet = true;
        SaveData.RankingPlayCount++;
        SaveData.WorldTourBattleCountRecord++;
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
    }

    public void RacketSelect()
    {
        RacketSelectManager.BackSceneSet(SceneName.Ranking);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }

    /// <summary>
    /// This only saves the number; the rows are rebuilt from it the next time the scene runs
    /// RankingSet().
    /// </summary>
    public void RankingSet(int number)
    {
        SaveData.PlayerRankingNumber = number;
    }

    public void UserSettingCheck()
    {
        if (SaveData.UserDataSet == 0)
        {
            UserSettingDialogOn();
        }
      
    }

    public void UserSettingDialogOn()
    {
        DialogActive(true, userSettingDialog);
    }

    public void UserSettingDialogOff()
    {
        DialogActive(false, userSettingDialog);
    }

    public void RankingTutorialDialogOn() {
        DialogActive(true, rankingTutorialDialog);
    }

    public void RankingTutorialDialogOff()
    {
        DialogActive(false, rankingTutorialDialog);
    }

    void DialogActive(bool on,GameObject dialogObje)
    {
        OldMainManager.DialogActive(on, dialogObje);
    }
}
