/*
 * Applies the shared scoring base to offline matches. It always uses the offline battle result
 * dialog. On either outcome it reports to its controller and fills that dialog with the per-set
 * scores before the base ends the match. No continue offer or progress rewards apply. Win and Lose
 * put the match one point from ending for one side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointManagerOffLine : PointManagerBase
{
    [SerializeField, Header("-----PointManager-----")] private OffLineGameController gameController = null;
    [SerializeField] private OffLineBattleResult offLineBattleResult = null;

    private bool gameIsWorldTour = false;

    [SerializeField] private Color winColor = Color.white;
    [SerializeField] private Color losColor = Color.white;

    protected override void Start()
    {
        base.Start();
        Initialize(gameController);

        result = offLineBattleResult;
    }

    protected override void WinResult()
    {
        gameController.ResultCheck(true);
        offLineBattleResult.WinResultAction(playerPointList,enemyPointList,winColor,losColor);
        base.WinResult();
    }

    /// <summary>
    /// Ignores nonContinue, so every loss ends the match at once.
    /// </summary>
    protected override void LoseResult(bool nonContinue = false)
    {
        gameController.ResultCheck(false);
        offLineBattleResult.LosResultAction(playerPointList, enemyPointList, winColor, losColor);
        base.LoseResult(false);
    }

    /// <summary>
    /// Credits the player with SetCount/2 sets and a lead of winSetPoint-1 to 0, so one more point
    /// wins. Example: 3 sets gives 1 set won and 10-0.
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
    /// The mirror of Win: the enemy holds the sets and needs one point.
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
