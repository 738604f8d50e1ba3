/*
 * Acts as one row of the world ranking list, created by RankingManager and updated by it every
 * frame. RankingInitialize sets the row's rank text, name, country flag, enemy index and whether
 * it can be picked. RankingNodeUpdate then checks whether the row sits within 50 units of the
 * canvas frame's position. If so, it highlights the row, stores its enemy index in
 * RankingManager.vsNumber, refreshes the parameter panel and asks the manager to show the matching
 * racket model. The player's row also follows changes to the saved country and user name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Ranking : MonoBehaviour {

    [SerializeField]
    private Text rankingNumberText;

    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Image countryImage;

    /// <summary>
    /// Index into EnemyAI.aiPara, replaced by RankingInitialize and passed on to the parameter
    /// panel.
    /// </summary>
    [SerializeField]
    private int battleNumber;

    [SerializeField]
    private GameObject selectLock;

    [SerializeField]
    private ParameterCheck parameterCheck;

    [SerializeField]
    private GameObject canvasFrame;

    [SerializeField]
    private Image nodeFrame;

    [SerializeField]
    private GameObject nodeParent;

    [SerializeField]
    private Color selectColor = Color.white,notSelectColor = Color.white;

    [SerializeField]
    private GameObject RacketOpenImage;

    [SerializeField]
    private AIParameter.Country country;

    private string playerName = string.Empty;

    /// <summary>
    /// Set false for rows that cannot be fought; those rows then take the locked branch in
    /// RankingNodeUpdate.
    /// </summary>
    private bool selectOn = true;
    private int playerRacket = (int)RacketModelManager.RACKETMODEL.BLACK;
    public RankingManager manager;
    private int countryNumber;
    private bool isPlayer;

    private PointerEventData eventData;
    
    private void Awake()
    {
        eventData = new PointerEventData(EventSystem.current);
    }

    public void RankingNodeUpdate()
    {
        // The frame's world position, moved into this row's local space, tells how far the row is
        // from the selection point; a local y within 50 of zero counts as selected.
        eventData.position = canvasFrame.transform.position;
        Vector3 uiPos = transform.InverseTransformPoint(eventData.position);

            if(Mathf.Abs(uiPos.y) < 50 && selectOn)
            {
                nodeFrame.color = selectColor;
            nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
                RankingManager.vsNumber = battleNumber;
                ParaCheck();

                // This runs every frame while the row is centred; RankingManager.RacketModelChenge
                // skips the rebuild while the number and lock flag stay the same.
                if (isPlayer)
                {
                    manager.RacketModelChenge(playerRacket, true, country);
                }
                else
                {
                    manager.RacketModelChenge(EnemyAI.aiPara[battleNumber].materialNumber, false, country);
                }
            }
            else if(Mathf.Abs(uiPos.y) < 50 && !selectOn)
            {
                // A locked row at the selection point is shown shifted and dimmed, with the
                // parameter panel and model in locked form, and vsNumber is left unchanged.
                nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(50f, 0f, 0f);
                nodeFrame.color = notSelectColor;
                ParaCheck(true);
                manager.RacketModelChenge(EnemyAI.aiPara[battleNumber].materialNumber, false, country, true);
            }
            else if(Mathf.Abs(uiPos.y) >= 50f)
            {
                nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(50f, 0f, 0f);
                nodeFrame.color = notSelectColor;
            }

        if (isPlayer)
        {
            // The flag and name reload only when the saved values differ from the cached ones, so
            // edits from the user-setting dialog show on the next frame.
            if (SaveData.CountrySelect != countryNumber)
            {
                countryNumber = SaveData.CountrySelect;
                country = (AIParameter.Country)countryNumber;
                countryImage.sprite = RacketModelManager.Instance.CountryImages[countryNumber];
            }

            if (SaveData.UserName != playerName)
            {
                playerName = SaveData.UserName;
                nameText.text = playerName;
            }
        }
    }

    public void RankingInitialize(int rankingNumber,string name,int enemyNumber,bool canFight,bool isPlayer,bool playerIns)
    {
        string rankText = string.Empty;
        bool isEnglish = false;

        if(Language.NowLanguage == Language.LANGUAGE.English)
        {
            isEnglish = true;
        }

        // Rows after the player's get an AI index raised by one in RankingManager.RankingSet, so
        // their rank label is read one entry lower and stays tied to the row position. An index of
        // 0 here is the bottom row, which gets a fixed 101 label.
        if ((!isPlayer && playerIns) || (isPlayer && SaveData.PlayerRankingNumber == 0))
        {
            int ranknum = enemyNumber - 1;
            if (ranknum < 0)
            {
                rankText = "101位";
                if (isEnglish)
                {
                    rankText = "101st";
                }
            }
            else
            {
                rankText = EnemyAI.aiPara[ranknum].rank;
                if (isEnglish)
                {
                    rankText = EnemyAI.aiPara[ranknum].rankEng;
                }
            }
        }
        else if(isPlayer && SaveData.PlayerRankingNumber != 100)
        {
            rankText = EnemyAI.aiPara[enemyNumber - 1].rank;
            if (isEnglish)
            {
                rankText = EnemyAI.aiPara[enemyNumber - 1].rankEng;
            }
        }
        else
        {
            rankText = EnemyAI.aiPara[enemyNumber].rank;
            if (isEnglish)
            {
                rankText = EnemyAI.aiPara[enemyNumber].rankEng;
            }
        }

        if (isPlayer == false)
        {
            country = EnemyAI.aiPara[enemyNumber].country;
            if (!playerIns)
            {
                // Entry i of RacketOpenList pairs with racket i + 1; this method only ever turns
                // the icon on.
                for (int i = 0; i < manager.RacketOpenList.Count; ++i)
                {
                    if (manager.RacketOpenList[i] == rankingNumber && SaveData.RacketOpenLoad(i + 1) == (int)ui.RacketSelectScrollView.OpenState.FutureOpened)
                    {
                        RacketOpenImage.gameObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            country = (AIParameter.Country)SaveData.CountrySelect;
            countryNumber = SaveData.CountrySelect;
            playerName = name;

            playerRacket = SaveData.PlayerSelectRacket;
        }

        rankingNumberText.text = rankText;
        countryImage.sprite = RacketModelManager.Instance.CountryImages[(int)country];
        nameText.text = name;
        battleNumber = enemyNumber;
        if (canFight == false && isPlayer == false)
        {
            selectLock.SetActive(true);
            selectOn = false;
        }
        this.isPlayer = isPlayer;

    }

    /// <summary>
    /// Fights the index last stored in vsNumber by a centred row, which is not necessarily this
    /// row's.
    /// </summary>
    public void BattleStart()
    {
        EnemyRacket.setNumber = RankingManager.vsNumber;
        EnemyRacket.aiNumberSet = true;
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
    }

    public void ParaCheck(bool isLock = false)
    {
        parameterCheck.ParameterCheckButton(battleNumber,isPlayer,isLock);
    }

}
