/*
 * One entry in the stage select list. The manager calls SelectNodeSet to fill it in: it stores the
 * stage data, picks the next, lock or clear panel, sets that panel's images, and shows a
 * racket-unlock mark when needed. NodeUpdate, run from outside each frame, measures the canvas
 * frame's offset in the node's local Y. It hides the node when far away, and near the centre it
 * shifts the panel and reports the selection to the manager. BattleStartButton writes the stored
 * values into static game settings and fades to the training or game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StageSelectNode : MonoBehaviour
{


    [SerializeField]
    GameObject nodeActiveParent;

    [SerializeField]
    StageSelectState nextUI;

    [SerializeField]
    StageSelectState lockUI;

    [SerializeField]
    StageSelectState clearUI;

    [SerializeField]
    GameObject racketOpenImage;

    [SerializeField]
    GameObject canvasFrame;

    [SerializeField]
    ParameterCheck parameterCheck;

    bool isLock = false;

    /// <summary>
    /// Used only as a holder for a position, and null until SelectNodeSet, so NodeUpdate does
    /// nothing before that call.
    /// </summary>
    PointerEventData eventData;

    bool inScreen = false;

    StageSelectManager manager;

    [Header("---自動で入るため、入っているか確認のための表示---")]

    [SerializeField]
    int stageType;
    [SerializeField]
    int stageID;
    [SerializeField]
    int enemyNumber;
    [SerializeField]
    int stageTypeNumber;
    [SerializeField]
    int scoreCount;
    [SerializeField]
    int setCount;
    [SerializeField]
    int trainingLevel;
    [SerializeField]
    int trainingTime;



    public void NodeUpdate()
    {
        if(eventData == null) { return; }

        eventData.position = canvasFrame.transform.position;


        // The frame's world position converted into this node's local space; its y is the vertical
        // distance from the node.
        Vector3 localPos = transform.InverseTransformPoint(eventData.position);


        // Beyond 350 local units the node is hidden. The inScreen and activeSelf checks avoid
        // calling SetActive every frame.
        if(Mathf.Abs(localPos.y) > 350)
        {
            if (inScreen || nodeActiveParent.activeSelf)
            {
                nodeActiveParent.SetActive(false);
                inScreen = false;
            }
        }
        else
        {
            if (!inScreen || !nodeActiveParent.activeSelf)
            {
                nodeActiveParent.SetActive(true);
                inScreen = true;
            }
        }

        // While the node is hidden or the manager is skipping a scroll, the selection is left
        // alone.
        if (!inScreen || manager.GetSkipScroll) { return; }

        // Within 72.5 units the node counts as centred. For example, y = 40 selects it, and y =
        // 100 only pushes the panel to x = 50. An unlocked node moves its panel to x = 0 and sets
        // SelectStageID.
        if (Mathf.Abs(localPos.y) < 72.5 && !isLock)
        {
            nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            manager.SelectStageID = stageID;
            manager.SelectNodeChenge(EnemyAI.aiPara[enemyNumber].materialNumber, EnemyAI.aiPara[enemyNumber].country, isLock);
            ParaCheck(isLock);

        }
        else if (Mathf.Abs(localPos.y) < 72.5 && isLock)
        {
            // A locked node reports its enemy and lock state but keeps its panel at x = 50 and
            // does not change SelectStageID.
            nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(50, 0, 0);
            manager.SelectNodeChenge(EnemyAI.aiPara[enemyNumber].materialNumber, EnemyAI.aiPara[enemyNumber].country, isLock);
            ParaCheck(isLock);
        }
        else if (Mathf.Abs(localPos.y) >= 72.5)
        {

            nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(50, 0, 0);

        }

    }


    public void SelectNodeSet(StageSelectManager manager, int stageID, int stageType, int stageTypeNumber, int enemyNumber, int score, int set, int trainingLevel, int trainingTime, bool isLock = false)
    {
        // Created against the current EventSystem.
        eventData = new PointerEventData(EventSystem.current);

        nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(50, 0, 0);

        int stageNumber = 0;

        this.manager = manager;

        this.stageID = stageID;

        // stageNumber is one-based, so stageID 0 is "Stage 1". It is used for the save lookup, the
        // label and the unlock table.
        stageNumber = stageID + 1;

        this.stageType = stageType;
        this.stageTypeNumber = stageTypeNumber;

        StageSelectState state = nextUI;

        this.isLock = isLock;

        // Lock takes precedence over clear. The clear panel is used only when the saved clear
        // value is 1.
        if (isLock)
        {
            nextUI.gameObject.SetActive(false);
            lockUI.gameObject.SetActive(true);
            state = lockUI;
        }
        else if (SaveData.StageClearLoad(stageNumber) == 1)
        {
            nextUI.gameObject.SetActive(false);
            clearUI.gameObject.SetActive(true);
            state = clearUI;
        }

        this.enemyNumber = enemyNumber;


        // Training stages force enemy 0, so the country image and ParaCheck use aiPara[0].
        if (stageType == (int)StageMst.StageType.TrainingStage)
        {
            // The parameter is reset too, because the lines below index with it.
            enemyNumber = 0;
            this.enemyNumber = 0;
        }

        if (stageType == (int)StageMst.StageType.TrainingStage)
        {
            state.TableImageSet(stageNumber, manager.trainingImages[stageTypeNumber], (int)EnemyAI.aiPara[enemyNumber].country);
        }
        else
        {
            state.TableImageSet(stageNumber, manager.tableImages[stageTypeNumber], (int)EnemyAI.aiPara[enemyNumber].country);
        }

        scoreCount = score;
        setCount = set;
        this.trainingLevel = trainingLevel;
        this.trainingTime = trainingTime;

        bool isOpenRacket = false;

        // The loop stops at the first unlock stage equal to this stage. The mark shows only if
        // RacketOpenCount is at most that index. For example, at index 2, RacketOpenCount 2 shows
        // it and 3 hides it.
        for (int i = 0; i < RacketData.UnLockNumberStage.Length; i++)
        {
            if (stageNumber == RacketData.UnLockNumberStage[i])
            {
                if (manager.RacketOpenCount <= i) { isOpenRacket = true; }
                break;
            }
        }

        racketOpenImage.SetActive(isOpenRacket);
    }


    public void BattleStartButton()
    {
        // StageNumCheck is one-based, like the label.
        StageMst.StageNumCheck = stageID + 1;

        GameControllerBase.StageGame = true;

        if (stageType == (int)StageMst.StageType.TrainingStage)
        {
            StageMst.TrainingStageCheck = true;

            // For training stages, stageTypeNumber is read as a TrainingMenu value. For gimmick
            // stages it is the gimmick number.
            TrainingSelectManager.menu = (TrainingGameController.TrainingMenu)stageTypeNumber;

            TrainingGameController.MaxTime = trainingTime;
            TrainingGameController.trainingLevel = trainingLevel;
            TrainingGameController.ClearCount = scoreCount;

            SceneChange.FadeCanvasGroup(SceneName.Training.ToString());

            SaveData.TrainingBattleCountRecord += 1;
        }
        else
        {

            StageMst.TrainingStageCheck = false;

            if (stageType == (int)StageMst.StageType.GimmickStage)
            {
                PlayGameController.GimmickGame = true;
                PlayGameController.GimmickNumber = stageTypeNumber;
                SaveData.GimmickBattleCountRecord += 1;
            }
            else
            {
                PlayGameController.GimmickGame = false;
                SaveData.StageBattleCountRecord += 1;
            }

            // The enemy number is passed with aiNumberSet, and the title scene clears that flag
            // again.
            EnemyRacket.setNumber = enemyNumber;

            EnemyRacket.aiNumberSet = true;

            PlayGameController.WinSetPoint = scoreCount;

            PlayGameController.SetCount = setCount;

            SceneChange.FadeCanvasGroup(SceneName.Game.ToString());

            Debug.Log((stageID + 1).ToString() + " : " + enemyNumber + " : " + stageType + " : " + stageTypeNumber);
        }
    }

    public void ParaCheck(bool isLock = false)
    {
        parameterCheck.ParameterCheckButton(enemyNumber, false, isLock);
    }

    public void NodeActiveSet(bool active)
    {
        nodeActiveParent.SetActive(active);
    }
}
