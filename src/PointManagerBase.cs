/*
 * Keeps score for a match played in sets. SetChenge adds a point to one side, updates its label
 * and sound, and tracks deuce. When the point ends a set, it appends the winner and both scores to
 * three parallel lists. It then checks whether either side has a majority of SetCount and calls
 * the overridable WinResult or LoseResult, which mark the game ended and start the result object.
 * Subclasses must call Initialize and assign result before a match can finish, because a set end
 * uses both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointManagerBase : MonoBehaviour
{
    /// <summary>
    /// The number of sets in the match. A side needs SetCount/2+1 sets to win: 2 of 3, 3 of 5, and
    /// 3 of 4 for an even count.
    /// </summary>
    [SerializeField] protected int setCount = 0;
    public int SetCount
    {
        get { return setCount; }
        set { setCount = value; }
    }
    /// <summary>
    /// True while both scores are at least winSetPoint-1 and within one point of each other.
    /// </summary>
    protected bool deuce = false;
    public bool Deuce
    {
        get { return deuce; }
    }

    [SerializeField] protected int playerScore = 0;
    [SerializeField] protected int enemyScore = 0;
    [System.NonSerialized] public bool setEnd = false;
    [System.NonSerialized] public bool winPlayer1 = false;

    [SerializeField] protected Judge judge = null;
    [SerializeField] protected Text playerSetCount = null;
    [SerializeField] protected Text enemySetCount = null;
    [SerializeField] protected Text playerScoreText = null;
    [SerializeField] protected Text enemyScoreText = null;

    [Header("-----PointManagerBase-----")] protected GameControllerBase gameControllerBase;
    protected Result result;

    /// <summary>
    /// The three lists grow together, one entry per finished set. An entry of true means the player
    /// won that set.
    /// </summary>
    public List<bool> setCountList = new List<bool>();
    public List<int> playerPointList = new List<int>();
    public List<int> enemyPointList = new List<int>();

    /// <summary>
    /// The points needed to take a set, 11 by default. The winner must also lead by two.
    /// </summary>
    [SerializeField] protected int winSetPoint = 11;
    public int WinSetPoint
    {
        get { return winSetPoint; }
        set { winSetPoint = value; }
    }

    protected virtual void Start()
    {
        playerSetCount.text = "0";
        enemySetCount.text = "0";
        playerScoreText.text = playerScore.ToString();
        enemyScoreText.text = enemyScore.ToString();
    }

    protected void Initialize(GameControllerBase gameController)
    {
        gameControllerBase = gameController;
    }

    /// <summary>
    /// Returns true only when this point ended a set. The scores are reset to 0 in that case.
    /// </summary>
    public bool SetChenge(bool isPlayer)
    {
        setEnd = false;

        int score = 0;
        int otherScore = 0;

        if (isPlayer)
        {
            playerScore++;
            score = playerScore;
            otherScore = enemyScore;
            playerScoreText.text = playerScore.ToString();
            SoundManager.PlaySe(SoundName.Se.SE_PlayerPoint.ToString());
        }
        else
        {
            enemyScore++;
            score = enemyScore;
            otherScore = playerScore;
            enemyScoreText.text = enemyScore.ToString();
            SoundManager.PlaySe(SoundName.Se.SE_EnemyPoint.ToString());
        }

        // Example with 11-point sets: 10-10 and 11-10 are deuce. At equal scores the Judge flag is
        // also raised and its deuce coroutine starts.
        if (score >= winSetPoint - 1 && otherScore >= winSetPoint - 1 && Mathf.Abs(score - otherScore) < 2)
        {
            if (score - otherScore == 0)
            {
                Judge.DeuseFlag = true;
                StartCoroutine(judge.DeuseJudge());
            }
            deuce = true;
        }
        else
        {
            deuce = false;
        }

        // A set ends at 11-9 or 12-10, but not at 11-10.
        if (score >= winSetPoint && Mathf.Abs(score - otherScore) >= 2)
        {
            setEnd = true;
            if (isPlayer)
                setCountList.Add(true);
            else
                setCountList.Add(false);

            playerPointList.Add(playerScore);
            enemyPointList.Add(enemyScore);

            gameControllerBase.SendScoreAdd(playerScore + " - " + enemyScore);

            int playerSet = 0;
            int enemySet = 0;

            for (int count = 0; count < setCountList.Count; count++)
            {
                if (setCountList[count])
                    playerSet++;
                else
                    enemySet++;
            }

            // Checked after every set. The scores reset even when the match has just ended, so
            // WinResult and LoseResult see set scores only through the lists.
            if (playerSet >= (SetCount / 2 + 1))
            {
                WinResult();
            }
            else if (enemySet >= (SetCount / 2 + 1))
            {
                LoseResult(false);
            }

            playerScore = 0;
            enemyScore = 0;
            playerSetCount.text = playerSet.ToString();
            enemySetCount.text = enemySet.ToString();
            playerScoreText.text = playerScore.ToString();
            enemyScoreText.text = enemyScore.ToString();

            return setEnd;
        }

        return setEnd;
    }

    protected virtual void WinResult()
    {
        winPlayer1 = true;
        Result(winPlayer1, setCountList.Count);
    }

    protected virtual void LoseResult(bool nonContinue=false)
    {
        winPlayer1 = false;
        Result(winPlayer1, setCountList.Count);
    }

    /// <summary>
    /// Sets the static gameEnd flag, shows the result object and passes it the number of sets
    /// played.
    /// </summary>
    private void Result(bool winIsPlayer, int setCount)
    {
        GameControllerBase.gameEnd = true;
        result.gameObject.SetActive(true);
        result.ResultStart(winIsPlayer, setCount);
    }
}
