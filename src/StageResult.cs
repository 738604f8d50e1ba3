/*
 * Runs the end-of-match screen. It shows the win or lose panel with set-score markers and a stage
 * label. It offers a reward video that grants coins when the player is close to the next gacha
 * threshold. It hides the next-level button at the final opponent or stage. Start swaps the normal
 * score panels for training ones on training stages, and ScoreWrite fills the score text that
 * matches the winner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StageResult : Result
{

    [ SerializeField ] private GameObject[] winScors;
    [ SerializeField ] private GameObject[] losScors;
    [ SerializeField ] private Text winEnemylabel;
    [ SerializeField ] private Text losEnemylabel;
    [ SerializeField ] private GameObject winNextLevelButton;
    [ SerializeField ] private GameObject videoCheckButton;
    [ SerializeField ] private Text needCoinText;
    [ SerializeField ] private GameObject videoEndDialog;

    protected Text label;
    [ SerializeField ] private GameObject winUI;
    [ SerializeField ] private GameObject loseUI;
    [ SerializeField ] private GameObject score;
    [ SerializeField ] private GameObject losScore;
    [ SerializeField ] private GameObject trainingScore;
    [ SerializeField ] private GameObject losTrainingScore;
    [ SerializeField ] private Text scoreText;
    [ SerializeField ] private Text losScoreText;
    [ SerializeField ] private Sprite[] trainingSprites;
    [ SerializeField ] private Image trainingImage;
    [ SerializeField ] private Image losTrainingImage;
    private Text activeText;

    private void OnEnable()
    {
        this.MaxLevelCheck();
    }

    private void Start()
    {
        if ( !StageMst.TrainingStageCheck )
        {
            this.score.SetActive( true );
            this.losScore.SetActive( true );
            this.trainingScore.SetActive( false );
            this.losTrainingScore.SetActive( false );
        }
        else
        {
            this.score.SetActive( false );
            this.losScore.SetActive( false );
            this.trainingScore.SetActive( true );
            this.losTrainingScore.SetActive( true );
            // The training menu value is cast to an index into trainingSprites, so the array order
            // must follow that enum.
            this.trainingImage.sprite = this.trainingSprites[ ( int ) TrainingSelectManager.menu ];
            this.losTrainingImage.sprite = this.trainingSprites[ ( int ) TrainingSelectManager.menu ];
        }
    }

    public override void ResultStart( bool winIsPlayer, int setCount )
    {
        // The win-side objects are the default, and they are replaced with the lose-side ones when
        // the player lost.
        GameObject[] scoreObjects = this.winScors;
        this.label = this.winEnemylabel;
        if ( winIsPlayer )
        {
            this.winUI.SetActive( true );
        }
        else
        {
            this.loseUI.SetActive( true );
            scoreObjects = this.losScors;
            this.label = this.losEnemylabel;
        }
        // A setCount of 1 shows both markers, 2 shows only the first, and 3 or more shows none.
        if ( setCount < 3 && scoreObjects != null )
        {
            scoreObjects[ 0 ].SetActive( true );
            if ( setCount < 2 )
                scoreObjects[ 1 ].SetActive( true );
        }
        if ( winIsPlayer )
        {
            // Coins still needed to reach the next multiple of 50, from 1 to 50. For example, 47
            // coins gives 3 and shows the video button, while exactly 50 coins gives 50 and hides
            // it.
            int needCoin = 50 - SaveData.CoinCount % 50;
            bool active = false;
            if ( needCoin <= 5 )
            {
                active = true;
            }
            this.videoCheckButton.SetActive( active );
            if ( Language.NowLanguage == Language.LANGUAGE.Japanese )
            {
                this.needCoinText.text = "ガチャまでコイン" + needCoin + "枚です!";
            }
            else
            {
                this.needCoinText.text = "Can play gacha with " + needCoin + " coins!";
            }
        }
        base.ResultStart( winIsPlayer, setCount );
        this.label.text = "Stage " + StageMst.StageNumCheck;
    }

    public void ScoreWrite( bool winIsPlayer, string score )
    {
        if ( winIsPlayer )
        {
            this.activeText = this.scoreText;
        }
        else
        {
            this.activeText = this.losScoreText;
        }
        this.activeText.text = score;
    }

    private void MaxLevelCheck()
    {
        // Free play ends at the last aiPara entry and stage play at the last stage number, so
        // neither has a next level to offer.
        if (
        !GameControllerBase.StageGame && EnemyRacket.setNumber == EnemyAI.aiPara.Count - 1 ||
        GameControllerBase.StageGame && StageMst.StageNumCheck >= StageSelectManager.stageMsts.Length )
        {
            this.winNextLevelButton.SetActive( false );
        }
    }

    public void VideoCheck()
    {
        AdReward.Instance.RewardStart( this.GetReward, this.SoundMuteSet, this.VideoCloseAction );
    }

    protected override void GetReward()
    {
        // Matches the 5-coin gap that ResultStart checks before it shows the video button.
        SaveData.CoinCount += 5;
        this.videoEndDialog.SetActive( true );
        base.GetReward();
    }
}
