/*
 * Plays real matches against the CPU by scripting a finger through Run. Each test walks the menus
 * with clicks. Play then steers the touch each frame from the ball's position and the controller's
 * serve flags until a stop condition holds. Play also counts the player's hits, rally ends and the
 * judge's calls into fields the tests read afterwards, so those counts describe only the most
 * recent Play call. Results are checked three ways: the text from show, static save fields, and
 * the form of the result posted to the game server.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Post = GameServer.Post;

/// <summary>
/// The match against the CPU, opened from each menu and played with the finger: each frame the
/// finger is put where the player would put it, behind the ball, and swung forward through it.
/// </summary>
public class MatchTests : PlayerTest
{
    /// <summary>
    /// Reset at the start of every Play and left holding that run's totals: hits made by player 1,
    /// rallies that ended, and rally ends at which the judge object was active.
    /// </summary>
    int playerHits, rallyEnds, calls;

    /// <summary>
    /// Moves the finger a frame at a time for up to the given seconds or until done: it serves with a
    /// forward swing drawn to the side, and returns the CPU's balls with a forward swing through them.
    /// Without returns the finger waits off to the side and serves by jumping at the ball.
    /// </summary>
    void Play(float seconds, System.Func<bool> done, bool returns = true)
    {
        playerHits = rallyEnds = calls = 0;
        var game = Object.FindObjectOfType<PlayGameController>();
        var ball = Object.FindObjectOfType<BallMove>();
        var judge = (Judge)Held("BallMove.judge");
        Camera camera = Object.FindObjectOfType<CameraMove>().GetMainCamera;
        // swing counts frames of the current forward stroke. rallyCount, lastZ and rallyEnd keep
        // the previous frame's values so that changes can be seen after each touch.
        int swing = 0, rallyCount = 0;
        float lastZ = 0f;
        bool rallyEnd = false;
        // seconds becomes a frame cap at 60 per second, so 1500 allows 90000 touches. done is
        // tested before each frame and can stop the loop before the first one.
        for (int frame = 0; frame < seconds * 60f && !done(); frame++)
        {
            Vector3 at = ball.transform.position;
            // Rest position when not swinging is behind the baseline at z -1.6: centred, or 1.5 to
            // the side when returns is off.
            float x = returns ? 0f : 1.5f, z = -1.6f;
            // A serve is due only when no serve is under way, the player serves, the serve
            // interval and pause are over, and the ball is not in play.
            bool serve = !game.Serve && game.ServerIsPlayer && !game.serveInterval && !ball.play && !game.Pause;
            // An incoming ball is on the player's half (z under 0.3), nearer than a frame ago, and
            // was last hit by the CPU.
            bool incoming = returns && ball.play && !ball.rallyEnd && at.z < 0.3f && at.z < lastZ && !ball.hitIsPlayer1;
            if (serve || incoming)
            {
                x = at.x;
                // A stroke begins at once on a serve, or on a return once the ball is hittable and
                // behind z -1.05. After that, swing > 0 keeps it going even if those conditions
                // flip.
                if (serve || (!ball.noHit && at.z < -1.05f) || swing > 0)
                {
                    swing++;
                    // Forward step per frame. After 8 frames a normal stroke reaches -1.6 + 0.12 *
                    // 8 = -0.64, while the slower stroke on the first return reaches only -1.04.
                    // The serve without returns jumps 0.5 a frame, reaching -0.6 by its second
                    // frame.
                    float step = serve ? (returns ? 0.12f : 0.5f) : ball.rallyCount == 1 ? 0.07f : 0.12f;
                    z = -1.6f + step * swing;
                    // Sideways drift runs opposite to the ball's side: with the ball at x 0.3, the
                    // third serve frame puts the finger at 0.3 - 0.12 * 3 = -0.06.
                    x += (serve ? 0.12f : 0.04f) * swing * (at.x > 0f ? -1f : 1f);
                }
            }
            else swing = 0;
            // The stroke ends after 8 frames; the next frame starts again at 1 if the ball still
            // qualifies.
            if (swing > 8) swing = 0;
            lastZ = at.z;
            Vector2 finger = ScreenPoint(camera, x, z);
            Run(string.Format(CultureInfo.InvariantCulture, "touch {0:0} {1:0}", finger.x, finger.y));
            // Counted when the rally count moved during this frame and player 1 is the last
            // hitter, so CPU hits are left out.
            if (ball.rallyCount != rallyCount && ball.hitIsPlayer1) playerHits++;
            rallyCount = ball.rallyCount;
            // Rising edge of rallyEnd, so each rally is counted once and the judge is checked on
            // that same frame.
            if (ball.rallyEnd && !rallyEnd)
            {
                rallyEnds++;
                if (judge.gameObject.activeSelf) calls++;
            }
            rallyEnd = ball.rallyEnd;
        }
        // Lifts the finger so the next Run starts without a touch held.
        Run("release");
    }

    static bool Ended() => GameControllerBase.gameEnd;

    [Fact]
    public void WorldTourWinMovesRankingUpAndSendsResult()
    {
        Run("wait 3", "click TitleManager.RankingButton", "wait 3", "click RankingManager.BattleStart", "wait 4");
        Assert.Equal("Game", Scene);
        Run("click EnemyStatusCheck.EndAction");
        // 1500 seconds is only a cap; Ended stops the loop when the match is over.
        Play(1500f, Ended);

        string shown = Run("wait 3", "show");
        Assert.Contains("PointManager/playerSetCount: 2", shown);
        Assert.Contains("WorldTourResult/winScoreList_Player0: 11", shown);
        Assert.Contains("WorldTourResult/winEnemylabel: 100th Tyler Wilson", shown);
        // More than 22 hits shows balls were returned, not only served.
        Assert.True(playerHits > 22);
        Assert.Equal(1, SaveData.PlayerRankingNumber);
        Post result = Posted("InsertGameNormal");
        // result is 0 for this win; the stage loss below expects 1.
        Assert.Equal("0", result.Form["result"]);
        Assert.StartsWith("11 - ", result.Form["set_point"]);
    }

    [Fact]
    public void JudgeCallsEveryPoint()
    {
        Run("wait 3", "click TitleManager.RankingButton", "wait 3", "click RankingManager.BattleStart", "wait 4", "click EnemyStatusCheck.EndAction");
        // Stops after four rally ends or 300 seconds, whichever comes first.
        Play(300f, () => rallyEnds >= 4);

        // Holds only if the judge was active on every rally end Play saw.
        Assert.Equal(rallyEnds, calls);
    }

    /// <summary>Stage 1 (3 points, one set unless the set count field says more) lost without returning a ball: the continue dialog.</summary>
    void LoseStageOne(string sets = null)
    {
        Run("wait 3", "click TitleManager.StageSelectButton", "wait 3", "click StageSelectManager.BattleStartButton", "wait 3");
        Assert.Contains("StageContensCheck/scoreText: 3", Run("show"));
        // The set count is typed and applied before the match starts; null keeps the stage's own
        // count.
        if (sets != null) Run("set PointManager.setCountInputField " + sets, "click PointManager.SetCountChenge");
        Run("click StageContensCheck.EndAction", "wait 1");
        var game = Object.FindObjectOfType<PlayGameController>();
        // Without returns the CPU takes every point, and the loop stops as soon as the game pauses
        // for the continue dialog.
        Play(400f, () => game.Pause, returns: false);
        Assert.True(Shown("PointManager.continueDialog"));
    }

    [Fact]
    public void LostStageWithCoinsGoesOnAtDeuce()
    {
        // With 60 coins before and 10 shown after continuing, the continue took 50.
        SaveData.CoinCount = 60;
        LoseStageOne();

        Run("click PlayGameController.Continue false", "wait 1");
        string shown = Run("show");
        Assert.Contains("PointManager/playerScoreText: 2", shown);
        Assert.Contains("PointManager/enemyScoreText: 2", shown);
        Assert.Contains("CoinCount/uILabel: 10", shown);
        Assert.False(Shown("PointManager.continueDialog"));
        // Play resumes at 2 - 2 and exactly one more rally ends.
        Play(60f, () => rallyEnds > 0);
        Assert.Equal(1, rallyEnds);
    }

    [Fact]
    public void LostFiveSetStageGoesOnToADecidingSet()
    {
        SaveData.CoinCount = 60;
        LoseStageOne("5");

        Run("click PlayGameController.Continue false", "wait 1");
        string shown = Run("show");
        Assert.Contains("PointManager/playerSetCount: 2", shown);
        Assert.Contains("PointManager/enemySetCount: 2", shown);
    }

    [Fact]
    public void LostStageWithoutCoinsOpensCoinShopAndCancelShowsLoss()
    {
        // The server setting is changed before Restart so that the restarted game reads it.
        GameServer.Server.Data.Setting(11).int3 = -1;
        Restart();
        LoseStageOne();
        Assert.False(Shown("PlayGameController.continueVideoButton"));

        Run("click PlayGameController.Continue false");
        Assert.Contains("coinShopDialog/purchaseShopButtonOriginal(Clone)/priceNumText", Run("show"));
        Run("click PurchaseShopManager.CoinShopDialogOff", "click PlayGameController.ContinueCancel", "wait 1");
        // Cancelling the continue ends the stage as a loss with the CPU's 3 points, posted with
        // result 1.
        Assert.Contains("StageResult/losScoreList_Enemy0: 3", Run("show"));
        Assert.Equal("1", Posted("InsertGameStage").Form["result"]);
    }

    [Fact]
    public void AServeSoonAfterASwingPastTheBallMeetsIt()
    {
        Run("wait 3", "click TitleManager.RankingButton", "wait 3", "click RankingManager.BattleStart", "wait 4", "click EnemyStatusCheck.EndAction");
        var game = Object.FindObjectOfType<PlayGameController>();
        Camera camera = Object.FindObjectOfType<CameraMove>().GetMainCamera;
        // Maps a court point to screen pixels, rounded to whole numbers in the touch command.
        string Touch(float x, float z) => string.Format(CultureInfo.InvariantCulture, "touch {0:0} {1:0}", ScreenPoint(camera, x, z).x, ScreenPoint(camera, x, z).y);
        while (game.serveInterval || game.Pause) Run(Touch(0.8f, -1.9f));

        // A swing beside the ball, a third of a second still, then one jump of the finger past the ball.
        Run(Touch(0.8f, -1.7f), Touch(0.8f, -1.5f));
        // 20 frames held still is a third of a second at 60 frames per second.
        for (int i = 0; i < 20; i++) Run(Touch(0.8f, -1.5f));
        // In one frame the finger jumps from x 0.8, z -1.5 to the centre at z -0.9, past the ball.
        Run(Touch(0f, -0.9f), "wait 0.2", "release");
        Assert.True(Object.FindObjectOfType<BallMove>().play);
    }

    [Fact]
    public void FreeBattleAtChosenLevel()
    {
        Run("wait 3", "click TitleManager.LevelSelectButton", "wait 3", "click LevelSelectManager.EnemySet 20",
            "set LevelSelectManager.difficultySetDropdown 1", "click LevelSelectManager.BattleStart", "wait 4");
        // EnemySet 20 shows as level 21, and 21 is also the enemy_id posted.
        Assert.Contains("CpuBattleStatusCheck/nameText: Lv.   21", Run("show"));
        Run("click EnemyStatusCheck.EndAction");
        // With no returns, the CPU takes the match.
        Play(600f, Ended, returns: false);

        Assert.Contains("CPUBattleResult/losEnemylabel: CPU    LV.21", Run("wait 3", "show"));
        Post result = Posted("InsertGameFree");
        Assert.Equal("21", result.Form["enemy_id"]);
        Assert.Equal("1", result.Form["difficult"]);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    public void ChallengeWithEachGimmickStartsAndEnds(int gimmick)
    {
        Run("wait 3", "click TitleManager.ChallengeSelectButton", "wait 3",
            "click ChallengeSelectManager.GimmickSelect " + gimmick, "click ChallengeSelectManager.LevelSelect 3", "click ChallengeSelectManager.BattleStartButton", "wait 4");
        // The gimmick's name comes from the enum value of the same number, and the match names the
        // GimmickManager's first child after it.
        string name = ((ChallengeSelectManager.GimmickType)gimmick).ToString();
        Assert.Contains("nameText:  : " + name, Run("show"));
        Run("click EnemyStatusCheck.EndAction");
        Assert.Equal(name, Object.FindObjectOfType<GimickManager>().transform.GetChild(0).name);
        Play(600f, Ended, returns: false);

        // Without returns, the CPU wins the set 11 points to nothing scored by the player.
        Assert.Contains("WorldTourResult/losScoreList_Enemy0: 11", Run("wait 3", "show"));
        Assert.Equal(gimmick.ToString(), Posted("InsertGameChallenge").Form["gimmick_number"]);
    }

    [Fact]
    public void VideoCoinsAppearAndTheBallCollectsThem()
    {
        GameServer.Server.Data.Setting(11).int1 = 100;
        Restart();
        Run("wait 3", "click TitleManager.RankingButton", "wait 3", "click RankingManager.BattleStart", "wait 4");
        Assert.True(Shown("PlayGameController.videoDialog"));

        Run("click PlayGameController.VideoCheck", "click EnemyStatusCheck.EndAction");
        // Once the video dialog is accepted, ten coin objects are placed.
        Assert.Equal(10, Object.FindObjectsOfType<CoinHit>().Length);
        // Stops at the first coin taken.
        Play(600f, () => SaveData.CoinCount > 0);
        // One touch of the ball can take two coins side by side; the pause stops the ball while the count catches up.
        string shown = Run("click PlayGameController.ForcedPauseButton", "wait 1", "show");
        Assert.True(SaveData.CoinCount > 0);
        Assert.Contains("CoinCount/uILabel: " + SaveData.CoinCount, shown);
    }
}
