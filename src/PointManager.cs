/*
 * Adds single-player match outcomes to the shared scoring base. It picks which result dialog to
 * use from the game mode. On a win it records progress: a stage clear with a possible life and
 * racket reward, or a world ranking step with a possible racket reward. In stage games it turns a
 * loss into a continue offer until the player cancels. Continue puts both players one point from
 * taking a set and rebuilds the set history so the next set decides the match. Win and Lose put
 * the match one point from ending for one side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointManager : PointManagerBase
{
    [SerializeField, Header("-----PointManager-----")] private Text needCoinText = null;

    [SerializeField] private PlayGameController gameController = null;
    [SerializeField] private WorldTourResult resultUIDialog = null;
    [SerializeField] private StageResult stageResultUiDialog = null;
    [SerializeField] private CPUBattleResult levelSetResultUiDialog = null;
    [SerializeField] private GameObject continueDialog = null;

    /// <summary>
    /// Set in WinResult before any racket unlock, then passed to RacketGet to tell it which
    /// progress path unlocked the racket.
    /// </summary>
    private bool gameIsWorldTour = false;

    [SerializeField] private InputField setCountInputField = null;
    [SerializeField] private Color winColor = Color.white;
    [SerializeField] private Color losColor = Color.white;

    /// <summary>
    /// base.Start runs first and draws the zero scores. The world tour dialog is the default, so
    /// any game that is neither a stage nor a level-select game keeps it.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Initialize(gameController);

        result = resultUIDialog;

        if (GameControllerBase.StageGame)
        {
            result = stageResultUiDialog;
        }
        else if (GameControllerBase.LevelSelectGame)
        {
            result = levelSetResultUiDialog;
        }

    }

    /// <summary>
    /// Runs in this order: report the win, fill the dialog with per-set points, record progress,
    /// then base.WinResult, which ends the game and starts the result screen.
    /// </summary>
    protected override void WinResult()
    {
        gameController.ResultCheck(true);

        result.WinResultAction(playerPointList, enemyPointList, winColor, losColor);
        if (GameControllerBase.StageGame)
        {
            gameIsWorldTour = false;
            StageResult();
        }
        // World ranking progress applies only when the game is none of stage, level select or
        // gimmick.
        if (!GameControllerBase.StageGame && !GameControllerBase.LevelSelectGame && !PlayGameController.GimmickGame)
        {
            gameIsWorldTour = true;
            WorldRunkingResult();
        }

        base.WinResult();
    }

    /// <summary>
    /// In stage games, a loss with nonContinue false opens the continue flow instead of ending the
    /// match. ContinueCancel passes true to force a real loss.
    /// </summary>
    protected override void LoseResult(bool nonContinue = false)
    {
        if (GameControllerBase.StageGame && !nonContinue)
        {
            gameController.continueSet = true;
            gameController.ContinueCheck();
        }
        else
        {
            gameController.ResultCheck(false);

            result.LosResultAction(playerPointList, enemyPointList, winColor, losColor);

            base.LoseResult(false);
        }

    }

    /// <summary>
    /// Counts the attempt, shows the coin cost, opens the dialog and pauses the game.
    /// </summary>
    public void ContinueCheck()
    {
        gameController.ContinueCountCheck++;
        needCoinText.text = "× " + ServerSave.ContinueCost;
        continueDialog.SetActive(true);
        gameController.Pause = true;
    }

    public void Continue(int ontinueCost, bool videoContinue)
    {
        gameController.Pause = false;
        Time.timeScale = 1;
        continueDialog.SetActive(false);
        // Both sides sit one point short of the set, for example 10-10 with 11-point sets, which
        // is why deuce is set below.
        playerScore = winSetPoint - 1;
        enemyScore = winSetPoint - 1;

        // The history is rebuilt. With more than one set, each side is given SetCount/2 sets, one
        // short of a majority, so the next set decides: one each of three, two each of five.
        if (SetCount == 1)
        {
            playerPointList = new List<int>();
            enemyPointList = new List<int>();
            setCountList = new List<bool>();
        }
        else
        {
            playerPointList = new List<int>();
            enemyPointList = new List<int>();
            setCountList = new List<bool>();
            for (int count = 0; count < SetCount / 2; count++)
            {
                playerPointList.AddRange(new[] { WinSetPoint, 0 });
                enemyPointList.AddRange(new[] { 0, WinSetPoint });
                setCountList.AddRange(new[] { true, false });
            }
        }

        // Recounts the rebuilt history for the set labels. With three sets this shows 1 and 1.
        int player = 0;
        int enemy = 0;
        for (int count = 0; count < setCountList.Count; count++)
        {
            if (setCountList[count])
                player++;
            else
                enemy++;
        }
        playerSetCount.text = player.ToString();
        enemySetCount.text = enemy.ToString();

        playerScoreText.text = playerScore.ToString();
        enemyScoreText.text = enemyScore.ToString();
        continueDialog.SetActive(false);

        // Deducts the cost, and the balance is clamped so it never stays below zero.
        SaveData.CoinCount -= ontinueCost;
        if (SaveData.CoinCount < 0)
            SaveData.CoinCount = 0;

        deuce = true;
        gameController.SetChenge(true);
    }

    /// <summary>
    /// Restores normal time, then ends the match as a real loss that skips the continue check, and
    /// hands control to the controller's result step.
    /// </summary>
    public void ContinueCancel()
    {
        Time.timeScale = 1;
        LoseResult(true);
        gameController.Result();
    }

    /// <summary>
    /// Adds one life only on the first clear of this stage and only while lives are below the cap.
    /// It then records the clear and checks for a racket unlock against the stage thresholds.
    /// </summary>
    private void StageResult()
    {
        int stageNumber = StageMst.StageNumCheck;

        if (SaveData.StageClearLoad(stageNumber) == 0 && SaveData.LifeCount < ServerSave.LifeMax)
        {
            LifeManager.LifeAdd(1);
        }

        SaveData.StageClearRecord(stageNumber, 1);
        StageMst.StageMaxClearCheck();

        RacketOpen(stageNumber, RacketData.UnLockNumberStage);
    }

    /// <summary>
    /// Advances the ranking number by one only when it is not above the beaten opponent's EnemyId.
    /// Example: rank 5 beating EnemyId 7 becomes 6, while beating EnemyId 3 changes nothing.
    /// </summary>
    private void WorldRunkingResult()
    {
        int PlayerRankingNumber = SaveData.PlayerRankingNumber;

        if (PlayerRankingNumber <= EnemyAI.aiPara[EnemyRacket.setNumber].EnemyId)
        {
            PlayerRankingNumber++;
            SaveData.PlayerRankingNumber = PlayerRankingNumber;

            RacketOpen(PlayerRankingNumber, RacketData.UnLockNumber);
        }

    }

    /// <summary>
    /// Walks the NORMAL-unlock rackets in array order, counting opened ones until it reaches the
    /// first unopened racket, which becomes the candidate. lockNumbers[openCount] is the threshold
    /// for that next unlock. Example: two rackets opened, the candidate at index 4, and thresholds
    /// {1, 3, 5}; a checkNumber of 5 meets 5, so index 4 opens.
    /// </summary>
    private void RacketOpen(int checkNumber, int[] lockNumbers)
    {
        int openCount = 0;
        int nextIndex = 0;
        RacketModelData[] racketData = RacketData.racketModlData;
        for (int count = 0; count < racketData.Length; count++)
        {
            if (racketData[count].getType == RacketInfoToStruct.UnlockType.NORMAL)
            {
                if (SaveData.RacketOpenLoad(racketData[count].racketID) == 1)
                {
                    openCount++;
                }
                else
                {
                    nextIndex = count;
                    break;
                }
            }
        }
        // The length check keeps openCount inside lockNumbers once every threshold has been used.
        if (openCount < lockNumbers.Length && checkNumber >= lockNumbers[openCount])
        {
            SaveData.RacketOpenRecord(racketData[nextIndex].racketID, 1);
            Debug.Log("ラケット開放!!!!");
            gameController.RacketGet(gameController.GetRacketOpenDialog, gameIsWorldTour, nextIndex);
        }
    }

    /// <summary>
    /// int.Parse throws a FormatException on empty or non-numeric text. Zero or negative counts are
    /// ignored, so SetCount keeps its previous value.
    /// </summary>
    public void SetCountChenge()
    {
        int setCount = int.Parse(setCountInputField.text);
        if (setCount <= 0)
            return;

        SetCount = setCount;
    }

    /// <summary>
    /// Leaves the player needing one point. The score becomes winSetPoint-1 to 0, and the player is
    /// credited with SetCount/2 won sets. Example: with 5 sets and 11 points, the player holds 2
    /// sets and leads 10-0.
    /// </summary>
    public void Win()
    {
        playerScore = winSetPoint - 1;
        enemyScore = 0;
        setCountList = new List<bool>();
        playerPointList = new List<int>();
        enemyPointList = new List<int>();

        for (int count = 0; count < SetCount / 2; count++)
        {
            setCountList.Add(true);
            playerPointList.Add(WinSetPoint);
            enemyPointList.Add(0);
        }

        gameController.pointIsPlayer = true;
        gameController.GameReset();
    }

    /// <summary>
    /// The mirror of Win for the enemy: the enemy holds SetCount/2 sets and needs one point.
    /// </summary>
    public void Lose()
    {
        playerScore = 0;
        enemyScore = winSetPoint - 1;
        setCountList = new List<bool>();
        playerPointList = new List<int>();
        enemyPointList = new List<int>();

        for (int count = 0; count < SetCount / 2; count++)
        {
            setCountList.Add(false);
            playerPointList.Add(0);
            enemyPointList.Add(winSetPoint);
        }

        gameController.pointIsPlayer = false;
        gameController.GameReset();
    }
}
