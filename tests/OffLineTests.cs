/*
 * Plays the two-player match on one device by scripting two touches per frame, one per player,
 * each placed through that player's own camera. OpenSetting and StartMatch prepare the setting
 * screen by recording owned rackets and stepping the rule until it fits. Play then drives both
 * fingers from the ball and controller state until gameEnd. It records who hit the ball in each
 * point and how often the score board slid in, and the tests check those records alongside the
 * result screen and the form posted to the game server.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Post = GameServer.Post;

/// <summary>
/// The two-player match on one device: the setting screen, then the match played with two fingers,
/// player 1's on the lower half of the screen and player 2's on the upper half.
/// </summary>
public class OffLineTests : PlayerTest
{
    /// <summary>
    /// Racket numbers count from 0; each is recorded as owned with 1 added.
    /// </summary>
    static readonly int[] Owned = { 0, 3, 8 };

    /// <summary>The setting screen, for a save that owns rackets 0, 3 and 8.</summary>
    static void OpenSetting()
    {
        foreach (int racket in Owned) SaveData.RacketOpenRecord(racket + 1, 1);
        Run("wait 3", "click TitleManager.OffLineBattle", "wait 2");
    }

    /// <summary>The setting screen's rule made 3 points and the given sets, no gimmick, and both players ready.</summary>
    static void StartMatch(int sets)
    {
        // Set before the scene opens so the picker starts on 0, with no gimmick.
        OffLineBattleSettingManager.GimmickNumber = 0;
        OpenSetting();
        // Steps the rule forward until it reads 3 points and the wanted number of sets; a
        // combination the rule never shows would keep this loop running.
        while (OffLineGameController.WinSetPoint != 3 || OffLineGameController.SetCount != sets)
            Run("click OffLineBattleSettingManager.ScoreChenge true", "wait 0.2");
        // Both players are marked ready, which starts the match.
        Run("click OffLineBattleSettingManager.Ready true", "click OffLineBattleSettingManager.Ready false", "wait 2");
    }

    /// <summary>The text of the picker's node at its centre.</summary>
    static string Picked(string picker)
    {
        Transform viewPort = GameObject.Find(picker).transform.Find("viewPort");
        // The centred node is the one whose own y cancels the viewport's y to within 1; First
        // throws if none is centred.
        return viewPort.Cast<Transform>().First(node => node.gameObject.activeSelf && Mathf.Abs(node.localPosition.y + viewPort.localPosition.y) < 1f).name;
    }

    /// <summary>For each point, the players who hit the ball (1, 2) in order; and how often the score board slid in.</summary>
    readonly List<List<int>> hits = new List<List<int>> { new List<int>() };
    int slides;

    /// <summary>
    /// Plays the match with two fingers, a frame at a time, until it ends: each player serves with a
    /// forward swing through the ball and returns the balls that bounce on their half the same way.
    /// The point's loser (player 1 where winners[point] is false) lets the ball pass by once both
    /// players have hit it.
    /// </summary>
    void Play(bool[] winners)
    {
        var game = Object.FindObjectOfType<OffLineGameController>();
        var ball = Object.FindObjectOfType<BallMove>();
        Transform board = Object.FindObjectOfType<ScoreBoardOffline>().transform;
        // Each finger is placed through its own player's camera, so the same court point lands on
        // that player's half of the screen.
        Camera[] cameras = { GameObject.Find("Player1Camera").GetComponentInChildren<Camera>(), GameObject.Find("Player2Camera").GetComponentInChildren<Camera>() };
        var swings = new int[2];
        for (int frame = 0; frame < 60 * 300 && !GameControllerBase.gameEnd; frame++)
        {
            var fingers = new Vector2[2];
            for (int side = 0; side < 2; side++)
            {
                bool player1 = side == 0;
                // end is -1 for player 1 and 1 for player 2; at rest the finger is centred at z
                // 1.75 on that player's side.
                float end = player1 ? -1f : 1f, x = 0f, z = end * 1.75f;
                bool serve = !game.Serve && game.ServerIsPlayer == player1 && !game.serveInterval && !ball.play && !ball.rallyEnd;
                bool incoming = ball.play && !ball.rallyEnd && ball.hitIsPlayer1 != player1;
                // The point's loser lets the ball pass once both players have hit: the server
                // waits for rally count 2, the receiver for 3. For example, when player 1 serves
                // and loses, the serve makes 1, player 2's return makes 2, and player 1 lets that
                // ball pass.
                bool letPass = incoming && winners[hits.Count - 1] != player1 && ball.rallyCount >= (game.ServerIsPlayer == player1 ? 2 : 3);
                if (serve || (incoming && !letPass))
                {
                    x = ball.transform.position.x;
                    if (serve || (!ball.noHit && ball.transform.position.z * end > 1.15f) || swings[side] > 0)
                        z = end * ((serve ? 1.6f : 1.75f) - 0.12f * ++swings[side]);
                }
                else
                {
                    swings[side] = 0;
                    // One unit to the side of the ball, so the finger stays clear of it.
                    if (letPass) x = ball.transform.position.x + 1f;
                }
                if (swings[side] > 8) swings[side] = 0;
                fingers[side] = ScreenPoint(cameras[side], x, z);
            }
            // These snapshots are taken before the touch, so changes during this frame can be seen
            // after it.
            int count = ball.rallyCount;
            bool ended = ball.rallyEnd;
            float boardX = board.localPosition.x;
            Run(string.Format(CultureInfo.InvariantCulture, "touch {0:0} {1:0} {2:0} {3:0}", fingers[0].x, fingers[0].y, fingers[1].x, fingers[1].y));
            // The last list belongs to the current point; the hitter is read after the frame.
            if (ball.rallyCount > count) hits[^1].Add(ball.hitIsPlayer1 ? 1 : 2);
            if (ball.rallyEnd && !ended) hits.Add(new List<int>());
            // Counts only the frame on which the board arrives at x 180.
            if (board.localPosition.x == 180f && boardX != 180f) slides++;
        }
        Run("release");
        hits.RemoveAt(hits.Count - 1);
    }

    [Fact]
    public void SettingShowsOnlyOwnedRacketsAndAFingerPicksOne()
    {
        OpenSetting();

        InfiniteScrollRacketNode[] nodes = Object.FindObjectsOfType<InfiniteScrollRacketNode>();
        // Two pickers, one per player, each show every owned racket once.
        Assert.Equal(2 * Owned.Length, nodes.Length);
        Assert.All(nodes, node => Assert.Contains(node.nodeRacketNumber, Owned));
        string shown = Run("touch 540 480", "touch 490 480", "touch 440 480", "release", "wait 0.5", "show");
        Assert.Contains("RacketNameText1: SpeedAN", shown);
        Assert.Contains("RacketNameText2: Comon1200", shown);
    }

    [Fact]
    public void ChosenRuleAndGimmickReachTheMatchOnceBothAreReady()
    {
        OpenSetting();
        Run("click OffLineBattleSettingManager.ScoreChenge false", "wait 0.2", "click OffLineBattleSettingManager.GimmickChange true", "wait 0.2");
        string rule = Run("show").Split('\n').First(line => line.StartsWith("ScoreScroll/viewPort/" + Picked("ScoreScroll") + ":"));
        string gimmick = ((ChallengeSelectManager.GimmickType)int.Parse(Picked("GimmickScroll"))).ToString();

        // Player 1, pressed twice, ends up unready, so the scene stays; one more press starts the
        // match.
        Run("click OffLineBattleSettingManager.Ready true", "click OffLineBattleSettingManager.Ready true",
            "click OffLineBattleSettingManager.Ready false", "wait 2");
        Assert.Equal("OffLineBattleSetting", Scene);
        Run("click OffLineBattleSettingManager.Ready true", "wait 2");

        Assert.Equal("OffLineBattle", Scene);
        var points = Object.FindObjectOfType<PointManagerOffLine>();
        Assert.EndsWith(": " + points.WinSetPoint + " points " + points.SetCount + "  sets", rule);
        Assert.Equal(gimmick, Object.FindObjectOfType<GimickManager>().transform.GetChild(0).name);
        Assert.Equal(1, SaveData.OffLineBattleCount);
    }

    [Fact]
    public void TwoFingersPlayToTheResultTurnedToTheLoserWhichReachesTheServer()
    {
        StartMatch(1);

        Play(new[] { false, true, false, false });

        // The first hitter of each point is that point's server.
        Assert.Equal(new[] { 1, 1, 2, 2 }, hits.Select(rally => rally[0]));
        Assert.All(hits, rally => Assert.Equal(new[] { 1, 2 }, rally.Distinct().OrderBy(p => p)));
        // The board slides in once per point.
        Assert.Equal(4, slides);
        string shown = Run("wait 3", "show");
        Assert.Contains("OffLineBattleResult/winScoreList_Player0: 1", shown);
        Assert.Contains("OffLineBattleResult/winScoreList_Enemy0: 3", shown);
        // After player 2's win the result is turned 180 degrees; after player 1's win it stays at
        // 0.
        Assert.Equal(180f, ((GameObject)Held("OffLineBattleResult.rotationParent")).transform.eulerAngles.z, 1);
        Post result = Posted("InsertGameOffLine");
        Assert.Equal("1", result.Form["result"]);
        Assert.Equal("1 - 3", result.Form["set_point"]);
    }

    [Fact]
    public void RematchStartsANewMatch()
    {
        StartMatch(1);
        // Debug Lose ends the one-set match, and the rematch button appears.
        Run("wait 5", "click PointManagerOffLine.Lose", "wait 3");
        Assert.True(Shown("OffLineBattleResult.bt"));

        Run("click OffLineGameController.SceneReset", "wait 2");

        Assert.Equal("OffLineBattle", Scene);
        Assert.Equal(2, SaveData.OffLineBattleCount);
        string shown = Run("show");
        Assert.Contains("PointManagerOffLine/enemyScoreText: 0", shown);
        Assert.DoesNotContain("OffLineBattleResult", shown);
    }

    [Fact]
    public void TheMajorityOfSetsWinsAndAPlayer1WinFacesPlayer1()
    {
        StartMatch(3);
        // Debug Win gives player 1 the match at two sets out of three.
        Run("wait 5", "click PointManagerOffLine.Win", "wait 3");

        string shown = Run("show");
        Assert.Contains("PointManagerOffLine/playerSetCount: 2", shown);
        Assert.Contains("OffLineBattleResult/winScoreList_Player1: 3", shown);
        Assert.Equal(0f, ((GameObject)Held("OffLineBattleResult.rotationParent")).transform.eulerAngles.z);
        Assert.Equal("0", Posted("InsertGameOffLine").Form["result"]);
    }
}
