using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// A swing of the finger at the CPU's ball: it waits at Home - Back (z), and when the ball comes
/// (before its bounce if Early, else as it rises into reach) moves to Home, Aim further sideways
/// each frame until the hit (an early swing starts that far on the other side so that it passes the
/// ball's line at the bounce), then Drag sideways and DragBack backwards each frame for a few frames
/// (a drag across the swing puts spin on the ball). Still: the finger lifts once the ball crosses
/// the net, and the racket stands still at Home for it (a block). Pull: no swing; the finger draws
/// the racket back into the ball (a cut).
/// </summary>
record Swing(float Home, float Back, float Aim = 0f, bool Early = false, float Drag = 0f, float DragBack = 0f, bool Still = false, bool Pull = false);

/// <summary>The player's eye and finger in the Training scene.</summary>
static class Finger
{
    /// <summary>Where the CPU's training balls bounce on the player's half (a little past its aim).</summary>
    const float Bounce = -0.89f;

    static BallMove Ball => Object.FindObjectOfType<BallMove>();

    /// <summary>
    /// The sideways finger move per frame that sends a ball hit at (x, z) through (toX, toZ): a
    /// forward swing of jerk per frame, a smash (above the drive's strength) or a drive; a move of a
    /// per frame puts 4.5a(2+k)/k across (k the swing's strength) against a forward speed of
    /// 2.42 + k for a smash, 3.42 for a drive (and a drive stays one).
    /// </summary>
    public static float Aim(float x, float z, float toX, float toZ, float jerk)
    {
        float Across(float a)
        {
            float k = 4.5f * (jerk + 2f * Mathf.Abs(a));
            float forward = k > 1.5f ? 2.42f + k : 3.42f;
            return 4.5f * a * (2f + k) / k * (toZ - z) / forward;
        }
        float hi = jerk < 1.5f / 4.5f ? (1.5f / 4.5f - jerk) / 2f - 0.001f : 0.15f, lo = -hi;
        for (int i = 0; i < 30; i++)
        {
            float mid = (lo + hi) / 2f;
            if (Across(mid) < toX - x) lo = mid;
            else hi = mid;
        }
        return (lo + hi) / 2f;
    }

    /// <summary>Puts the finger where the ray to (x, 0, z) on the floor leaves the screen.</summary>
    public static void Touch(float x, float z)
    {
        Camera camera = Object.FindObjectOfType<CameraMove>().GetMainCamera;
        Vector3 p = camera.transform.InverseTransformDirection(new Vector3(x, 0f, z) - camera.transform.position);
        float tan = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
        float sx = (p.x / (p.z * tan * aspect) + 1f) / 2f * Screen.width, sy = (p.y / (p.z * tan) + 1f) / 2f * Screen.height;
        Player.Command(string.Format(CultureInfo.InvariantCulture, "touch {0:F2} {1:F2}", sx, sy));
    }

    /// <summary>
    /// Plays for the given seconds or until done: each ball the CPU sends is met with the swing that
    /// plan gives when the ball comes.
    /// </summary>
    public static void Play(float seconds, System.Func<Vector3, Swing> plan, System.Func<bool> done = null)
    {
        Swing swing = plan(Vector3.zero);
        int stage = 0, after = 0;
        float x = 0f, z = swing.Home - swing.Back;
        Vector3 last = Vector3.zero;
        for (int frame = 0; frame < seconds * 60f && (done == null || !done()); frame++)
        {
            BallMove ball = Ball;
            Vector3 at = ball.transform.position;
            bool incoming = ball.play && !ball.rallyEnd && !ball.hitIsPlayer1 && at.z < 0.5f;
            if (stage == 0 && incoming)
            {
                // Where the ball will be hit: an early swing meets it at its bounce.
                Vector3 hit = at;
                if (at.z != last.z) hit.x += (at.x - last.x) / (at.z - last.z) * (Bounce - at.z);
                swing = plan(swing.Early ? new Vector3(hit.x, at.y, Bounce) : at);
                x = at.x;
                if (swing.Still && at.z < 0f)
                {
                    last = at;
                    Player.Command(Input.touchCount > 0 ? "release" : "wait 0.0167");
                    continue;
                }
                if (!swing.Still && !swing.Pull && (swing.Early ? ball.noHit && at.z < -0.63f : !ball.noHit && at.z < swing.Home + 0.25f))
                {
                    stage = 1;
                    after = 0;
                    x -= swing.Early ? 2.5f * swing.Aim : 0f;
                }
            }
            else if (stage == 1 && (ball.hitIsPlayer1 || !incoming || ++after > 6))
            {
                stage = 2;
                after = 0;
            }
            else if (stage == 2 && (++after >= 8 && incoming || after >= 30))
            {
                stage = 0;
            }
            last = at;
            x += stage == 1 ? swing.Aim : stage == 2 && after < 8 ? swing.Drag : 0f;
            // Waiting for a ball in play, the finger creeps back a little each frame: a racket that
            // moves forward at all (even by a rounding error) counts as swinging.
            z = stage == 0 ? (ball.play ? Mathf.Min(z, swing.Home - swing.Back) : swing.Home - swing.Back) - (swing.Pull && incoming && !ball.noHit ? 0.01f : 0.0005f) : stage == 1 ? swing.Home : Mathf.Max(z - (after < 8 ? swing.DragBack : 0f), swing.Home - swing.Back);
            Touch(x, z);
        }
        Player.Command("release");
    }
}

/// <summary>
/// Training, the tutorial and its demo, played from the player: the drills from TrainingSelect, a
/// training stage, the tutorial from the first start and one step from the Title's list.
/// </summary>
public class TrainingTests : PlayerTest
{
    static readonly string[] Levels = { "Easy", "Normal", "Hard" };

    static Vector3 Of<T>(Vector3 otherwise) where T : Component
    {
        T target = Object.FindObjectOfType<T>();
        return target != null ? target.transform.position : otherwise;
    }

    /// <summary>Break: a smash at the bounce into the panel.</summary>
    static Swing BreakShot(Vector3 hit) => new Swing(-0.1f, 0.45f, Finger.Aim(hit.x, hit.z, Of<BreakObje>(hit).x, 1f, 0.45f), true);

    /// <summary>Sniping: a drive aimed at an area that reaches its depth (1.1), a block short of it.</summary>
    static Swing SnipeShot(Vector3 hit)
    {
        SnipeingObje area = Object.FindObjectOfType<SnipeingObje>();
        if (area != null && area.transform.position.z + area.transform.localScale.z / 2f < 1.1f) return new Swing(-1.67f, 0f, Still: true);
        return new Swing(-1.5f, 0.15f, Finger.Aim(hit.x, hit.z, Of<SnipeingObje>(hit).x, 1.1f, 0.15f));
    }

    /// <summary>Spin: a smash at the bounce past the block's side into the panel.</summary>
    static Swing SpinShot(Vector3 hit)
    {
        float panel = Of<SpinBreakObje>(hit).x;
        return new Swing(-0.1f, 0.45f, Finger.Aim(hit.x, hit.z, panel + (panel > 0f ? -0.12f : 0.12f), 1f, 0.45f), true);
    }

    /// <summary>Rally: a drive back to the middle of the far half.</summary>
    static Swing DriveShot(Vector3 hit) => new Swing(-1.5f, 0.15f, Finger.Aim(hit.x, hit.z, 0f, 1.12f, 0.15f));

    static bool Ended() => GameControllerBase.gameEnd;

    /// <summary>Opens TrainingSelect, turns to the drill's page, picks the level and starts.</summary>
    static string StartDrill(int page, int level)
    {
        Run("wait 3", "click TitleManager.TrainingButton", "wait 2");
        for (int i = 0; i < page; i++) Run("click PageController.NextPage");
        return Run("set TrainingSelectManager." + Levels[level].ToLower() + "Toggle 1", "click TrainingSelectManager.Level" + Levels[level],
            "click TrainingSelectManager.LevelSelectButton", "wait 2", "show");
    }

    /// <summary>Plays the drill to its end and checks it ends as its score says: the result when the target is met, else the continue offer.</summary>
    static string PlayDrill(System.Func<Vector3, Swing> shot, int target)
    {
        Finger.Play(40f, shot, Ended);
        string end = Run("wait 4", "show");
        int score = int.Parse(Regex.Match(end, @"clearCheckText: (\d+)/").Groups[1].Value);
        Assert.True(score > 0, end);
        Assert.True(end.Contains(score >= target ? "winUI/scoreText: " + score + "/" + target : "continueText: Continue from where you left off?"), end);
        return end;
    }

    [Fact]
    public void BreakDrillAtTheChosenLevelEndsInTheResult()
    {
        string start = StartDrill(0, 2);
        Assert.Contains("timeText: 20", start);
        Assert.Contains("clearCheckText: 0/5", start);
        string end = PlayDrill(BreakShot, 5);
        Assert.Contains("winUI/scoreText: 5/5", end);
        Assert.True(float.Parse(Regex.Match(end, @"timeText: ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture) < 20f);
    }

    [Fact]
    public void SnipingDrillCountsTheBallsLandingOnTheArea()
    {
        Assert.Contains("clearCheckText: 0/10", StartDrill(1, 0));
        PlayDrill(SnipeShot, 10);
    }

    [Fact]
    public void SpinDrillCountsThePanelsBrokenPastTheBlock()
    {
        Assert.Contains("clearCheckText: 0/8", StartDrill(2, 1));
        PlayDrill(SpinShot, 8);
    }

    [Fact]
    public void RallyDrillCountsTheLongestRally()
    {
        Assert.Contains("clearCheckText: 0/10", StartDrill(3, 0));
        Assert.Contains("winUI/scoreText: 10/10", PlayDrill(DriveShot, 10));
    }

    [Fact]
    public void DrillResultIsPostedToTheServer()
    {
        StartDrill(0, 1);
        PlayDrill(BreakShot, 8);
        GameServer.Post post = Posted("InsertGameTraining");
        Assert.Equal("2", post.Form["training_id"]);
        Assert.Equal("8", post.Form["score"]);
        Assert.Equal("0", post.Form["result"]);
    }

    [Fact]
    public void ClearedTrainingStageIsSavedAsCleared()
    {
        PlayerPrefs.SetInt("MaxClearStageSave", 10);
        Run("wait 3", "click TitleManager.StageSelectButton", "wait 3", "click StageSelectManager.BattleStartButton", "wait 4");
        Assert.Contains("stageContensCheck/scoreText: Take it 1 times", Run("show"));
        Run("click StageContensCheck.EndAction");
        Finger.Play(30f, BreakShot, Ended);
        Assert.Contains("winEnemylabel: Stage 11", Run("wait 2", "show"));
        Assert.Equal(1, SaveData.StageClearLoad(11));
        Assert.Equal(11, SaveData.MaxClearStage);
        Assert.Equal("0", Posted("InsertGameStage").Form["result"]);
    }

    [Fact]
    public void FailedDrillOffersTheContinue()
    {
        GameServer.Server.Data.Setting(11).int3 = -1;
        Restart();
        StartDrill(0, 2);
        Finger.Touch(0.5f, -1.6f);
        Run("wait 30", "release");
        Assert.Contains("continueDialog/needCoinText: × 50", Run("show"));
        Assert.False(Shown("TrainingGameController.continueVideoButton"));
        Run("click TrainingGameController.Continue false");
        Assert.True(Shown("TrainingGameController.coinShop"));
        SaveData.CoinCount = 60;
        Run("click TrainingGameController.Continue false", "wait 2");
        Assert.Contains("clearCheckText: 4/5", Run("show"));
        Assert.Equal(10, SaveData.CoinCount);
        Finger.Touch(0.5f, -1.6f);
        Run("wait 30", "release", "click TrainingGameController.ContinueCancel");
        Assert.Contains("loseUI/losScoreText: 4/5", Run("show"));
        Assert.Equal("1", Posted("InsertGameTraining").Form["result"]);
    }

    [Fact]
    public void RallyContinuedTwiceStillHasATarget()
    {
        StartDrill(3, 1);
        SaveData.CoinCount = 100;
        Run("wait 30", "click TrainingGameController.Continue false", "wait 2");
        Assert.Contains("clearCheckText: 0/4", Run("show"));
        Run("wait 30", "click TrainingGameController.Continue false", "wait 2");
        Assert.Contains("clearCheckText: 0/1", Run("show"));
    }

    static TutorialCheck Tutorial => (TutorialCheck)Held("TrainingGameController.tutorialCheck");

    static Image NextButton => (Image)typeof(TutorialCheck).GetField("nextTutorialButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Tutorial);

    static bool NextShown() => NextButton.gameObject.activeInHierarchy;

    /// <summary>Closes the step's demo, starts the practice and plays the stroke the step asks for until done.</summary>
    static void Practise(int step, System.Func<bool> done)
    {
        Run("click DemoController.Disable", "wait 1", "click TrainingGameController.TutorialDialogCheck", "wait 1");
        switch (step)
        {
            case 0:
                for (int i = 0; i < 300 && !done(); i++) Finger.Touch(Mathf.Sin(i * 0.1f) * 0.4f, -1.3f);
                break;
            case 2:
                Finger.Play(15f, hit => new Swing(-1.5f, 0.4f), done);
                break;
            case 3:
                Finger.Play(20f, hit => DriveShot(hit) with { Drag = 0.1f }, done);
                break;
            case 4:
                Finger.Play(20f, hit => new Swing(-1.4f, 0f, Pull: true), done);
                break;
            case 5:
                Finger.Play(30f, hit => new Swing(-1.5f, 0f, Still: true), done);
                break;
            case 6:
                // The serve: the racket drawn back behind z -1.6, then swung forward through the ball.
                for (int i = 0; i < 5 && !done(); i++)
                {
                    Finger.Touch(0f, -1.65f);
                    Run("wait 1.5");
                    Finger.Touch(0f, -1.25f);
                    Run("wait 0.1", "release", "wait 1.4");
                }
                break;
            default:
                Finger.Play(20f, DriveShot, done);
                break;
        }
        Run("release");
    }

    [Fact]
    public void TutorialFromTheFirstStartPaysEachStepOnceAndEndsAtTheTitle()
    {
        Run("wait 3");
        Assert.True(Shown("TitleManager.tutorialDialog"));
        Run("click TitleManager.TutorialMove", "wait 2");
        Assert.Contains("demoText: Slide your finger to move the racket", Run("show"));
        Assert.Equal(4f, ((Blur)Held("DemoController.cameraBlur"))._iteration);
        Practise(0, () => NextButton.color != Color.white);
        Assert.Contains("nextTutorialText: Next", Run("show"));
        Run("click TutorialCheck.TutorialNextSkip", "wait 2");
        string step1 = Run("show");
        Assert.Contains("demoText: Hit the ball back", step1);
        Assert.Contains("coinGetText: I got 5 coins", step1);
        Run("wait 6");
        Assert.False(NextShown());
        // The demo is closed while its ball flies: the CPU serves again.
        var ball = Object.FindObjectOfType<BallMove>();
        for (int i = 0; i < 100 && !(ball.play && !ball.rallyEnd); i++) Run("wait 0.05");
        Practise(1, () => NextButton.color != Color.white);
        Assert.NotEqual(Color.white, NextButton.color);
        Run("click TutorialCheck.TutorialNextSkip", "wait 2");
        Assert.Contains("demoText: Swing hard to smash", Run("show"));
        Assert.Equal(10, SaveData.CoinCount);
        Practise(2, () => false);
        Run("click TrainingGameController.TutorialEndButton", "wait 2");
        Assert.Equal("Title", Scene);
        Assert.Equal(1, SaveData.TutorialPlay);
        Assert.True(Shown("TitleManager.worldTourMoveDialog"));
        Assert.Equal(3, SaveData.TutorialPlayNumber);

        int coins = SaveData.CoinCount;
        Run("click TitleManager.TutorialMove", "wait 2");
        Practise(0, NextShown);
        Run("click TutorialCheck.TutorialNextSkip", "wait 2");
        Assert.DoesNotContain("I got", Run("show"));
        Assert.Equal(coins, SaveData.CoinCount);
    }

    [Fact]
    public void TutorialStepFromTheTitleListPlaysAloneAndReturns()
    {
        Run("wait 3", "click TitleManager.TutorialSelectMove 4", "wait 2");
        Assert.Contains("demoText: Swing down to cut the ball", Run("show"));
        Practise(4, NextShown);
        Assert.Contains("nextTutorialText: Continue", Run("show"));
        Run("click TutorialCheck.TutorialNextSkip", "wait 2");
        Assert.Equal("Title", Scene);
        Assert.True(Shown("TitleManager.settingDialog"));
        Assert.True(Shown("TitleManager.tutorialSelectDialog"));
    }

    [Fact]
    public void EachTutorialStepCountsItsOwnStroke()
    {
        foreach (int step in new[] { 3, 5, 6 })
        {
            Run("wait 3", "click TitleManager.TutorialSelectMove " + step, "wait 2");
            Practise(step, NextShown);
            Assert.True(NextShown(), "step " + step);
            Run("click TutorialCheck.TutorialNextSkip", "wait 2");
            Assert.Equal("Title", Scene);
        }
    }
}
