/*
 * Exercises the title scene end to end: registration and login, reminders scheduled on pause,
 * server-driven labels and prices, scene buttons, saved settings, login bonuses, presents,
 * analytics under a changed culture and the contact form. Each test edits Server.Data or SaveData
 * and calls Restart so the launch reads them. It then drives Run step strings and checks SaveData,
 * recorded server posts and what Shown or Held report. Run with a show step returns the visible
 * labels as text, which the Contains asserts search.
 */
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : PlayerTest
{
    [Fact]
    public void FirstStartRegistersSecondLogsIn()
    {
        Run("wait 3");
        // The id from the first launch must be reused rather than regenerated, and sent as
        // generate_id to /User/Login on the second launch.
        string id = SaveData.GenerateId;
        Restart();
        Run("wait 3");

        Assert.Contains(Server.Data.Users, u => u.generateId == id);
        Assert.Contains(Server.Data.Posts, p => p.Path == "/User/Login" && p.Form["generate_id"] == id);
        Assert.Equal(id, SaveData.GenerateId);
    }

    [Fact]
    public void BackgroundSchedulesTheRemindersAndComingBackCancelsThem()
    {
        // Set before Restart so the launch reads a partial life count with a recovery still
        // pending.
        SaveData.LifeCount = 2;
        SaveData.LifeMoveTime = System.DateTime.Now.AddSeconds(-300).ToString();
        SaveData.TutorialPlay = 1;
        Restart();
        Run("wait 3", "pause");
        // Copied to an array because resume is expected to empty Scheduled.
        string[] both = JALNEDOR.LocalNotification.Scheduled.ToArray();
        Run("resume");
        bool cancelled = JALNEDOR.LocalNotification.Scheduled.Count == 0;
        // Turning the life reminder off must leave only the login bonus reminder on the next
        // pause.
        Run("click SettingManager.LifeNotificationCheck", "pause");

        // This is taken after scheduling, so the bonus delay may be a few seconds short of it; the
        // range allows up to 10.
        int toMidnight = (int)(System.DateTime.Today.AddDays(1) - System.DateTime.Now).TotalSeconds;
        // The life reminder delay must fall between 3200 and 3399 seconds.
        Assert.Matches(@"^1 in 3[23]\d\ds: .* / Life has recovered!!$", both[0]);
        // For an entry such as 1 in 3300s: ..., Split(' ')[2] gives 3300s: and TrimEnd leaves
        // 3300.
        Assert.InRange(int.Parse(both[1].Split(' ')[2].TrimEnd(':', 's')), toMidnight - 10, toMidnight);
        Assert.EndsWith("login bonus!!", both[1]);
        Assert.True(cancelled);
        Assert.Matches(@"^1 in \d+s: .* / .*login bonus!!$", Assert.Single(JALNEDOR.LocalNotification.Scheduled));
    }

    [Fact]
    public void ServerSettingsShowOnTitle()
    {
        GeneralRow names = Server.Data.Setting(8);
        names.int1 = 1;
        names.string2 = "Stages";
        names.string4 = "Tour";
        Server.Data.Setting(7).int1 = 80;
        Restart();
        string title = Run("wait 3", "show");
        string shop = Run("click ShopActive.ActiveButton", "show");

        Assert.Contains("TitleManager/stageButtonText: Stages", title);
        Assert.Contains("TitleManager/worldTourButtonText: Tour", title);
        // Setting 8 with int1 of 1 is expected to move the world tour button to the front of its
        // siblings.
        Assert.Equal(0, ((GameObject)Held("TitleManager.worldTourButton")).transform.GetSiblingIndex());
        // The life shop price comes from Setting(7).int1.
        Assert.Contains("lifeShopDialog/priceText: 80", shop);
    }

    [Theory]
    [InlineData("GameButton", "Game")]
    [InlineData("StageSelectButton", "StageSelect")]
    [InlineData("RankingButton", "Ranking")]
    [InlineData("TrainingButton", "TrainingSelect")]
    [InlineData("ChallengeSelectButton", "ChallengeSelect")]
    [InlineData("RacketSelectButton", "RacketSelect")]
    [InlineData("LevelSelectButton", "LevelSelect")]
    [InlineData("PlayDataButton", "PlayData")]
    [InlineData("OffLineBattle", "OffLineBattleSetting")]
    [InlineData("TutorialMove", "Training")]
    [InlineData("PlaneCheckMove", "PlaneCheck")]
    [InlineData("GlobeMove", "TestRacketSelect")]
    public void TitleButtonOpensItsScene(string button, string scene)
    {
        // Each button is expected to load the named scene within two seconds.
        Run("wait 3", "click TitleManager." + button, "wait 2");

        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void BackOpensExitDialog()
    {
        Run("wait 3", "back");

        Assert.True(Shown("TitleManager.exitDialog"));
    }

    [Fact]
    public void SettingsAreKeptAfterRestart()
    {
        Run("wait 3",
            "click SettingManager.SECheck",
            "click SettingManager.BGMCheck",
            "click SettingManager.LifeNotificationCheck",
            "click SettingManager.LoginBonusNotificationCheck",
            "set RacketModelPosSet.posXSlider 5",
            "click RacketModelPosSet.SaveModelPos");
        // Choosing language 0 switches the stage label to the Japanese text, and the restart below
        // must keep that choice.
        Assert.Contains("TitleManager/stageButtonText: ステージ", Run("click TitleManager.LanguageChenge 0", "show"));
        Restart();
        string title = Run("wait 3", "show");

        Assert.Contains("TitleManager/stageButtonText: ステージ", title);
        foreach (string check in new[] { "seCheck", "bgmCheck", "lifeNotificationCheck", "loginBonusNotificationCheck", "languageEngCheck" })
            Assert.False(Shown("SettingManager." + check), check);
        Assert.True(Shown("SettingManager.languageJpnCheck"));
        Assert.True(SoundManager.Mute.Bgm && SoundManager.Mute.Se);
        // A slider value of 5 is stored as a grip offset of 0.05, a factor of 100, compared to
        // three decimals.
        Assert.Equal(5f, ((Slider)Held("RacketModelPosSet.posXSlider")).value, 3);
        Assert.Equal(0.05f, SaveData.RacketGripPosX, 3);
    }

    [Fact]
    public void FirstStartShowsTutorialPrompt()
    {
        Run("wait 3");

        Assert.True(Shown("TitleManager.tutorialDialog"));
    }

    [Fact]
    public void LoginBonusPaysOnceADay()
    {
        Run("wait 3", "click TitleManager.TutorialSkip");
        Restart();
        string first = Run("wait 3", "show");
        Restart();
        // The second launch on the same day must not pay again, so the total stays at one 20-coin
        // bonus.
        Run("wait 3");

        Assert.Contains("LoginBonusManager/coinGetText: You got 20 Coin !", first);
        Assert.Equal(20, SaveData.CoinCount);
    }

    [Fact]
    public void PresentIsListedAndClaimed()
    {
        Run("wait 3");
        Server.Data.AddPresent(SaveData.GenerateId, 1, 100, "Coins for you");
        Server.Data.AddPresent(SaveData.GenerateId, 2, 30, "Points for you");
        Restart();
        string list = Run("wait 3", "show");
        // One click per listed present. Both rewards must arrive, and the server must mark every
        // present received.
        Run("click GiftIndex.OnClick", "click GiftIndex.OnClick", "wait 1");

        Assert.Contains("indexOriginal(Clone)/textLabel: Coins for you", list);
        Assert.Contains("indexOriginal(Clone)/textLabel: Points for you", list);
        Assert.Equal((100, 30), (SaveData.CoinCount, SaveData.PointCount));
        Assert.All(Server.Data.Presents, p => Assert.True(p.received));
    }

    [Fact]
    public void PresentClaimThatFailsGivesNothingAndOddKindsHaveNoButton()
    {
        Run("wait 3");
        Server.Data.AddPresent(SaveData.GenerateId, 1, 100, "Coins for you");
        Server.Data.AddPresent(SaveData.GenerateId, 3, 5, "Balls for you");
        Restart();
        Run("wait 3");
        GiftIndex[] rows = UnityEngine.Object.FindObjectsOfType<GiftIndex>();
        // Ordered by elementId so the coin present comes first. Its button is active, while the
        // kind-3 present has none.
        Assert.Equal(new[] { true, false }, rows.OrderBy(r => r.elementId).Select(r => r.getButton.activeSelf));
        // With server disposed, the claim cannot complete and the coins must stay at 0.
        server.Dispose();
        Run("click GiftIndex.OnClick", "wait 1");

        Assert.Equal(0, SaveData.CoinCount);
    }

    [Fact]
    public void ReturnWithinItsWindowIsLoggedAfterTheLocaleChanges()
    {
        // A first time 10 hours back is expected to fall inside this measurement's window, so the
        // launch logs Login_8_24.
        new ContinuousMeasurement(8, 24, "Login_8_24").FirstTime = System.DateTime.Now.AddHours(-10);
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // ar-SA defaults to a non-Gregorian calendar, so stored dates must still be read
        // correctly. The culture is restored in finally even if Restart throws.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
        try
        {
            Restart();
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }

        Assert.Contains("LogEvent Login_8_24", Firebase.Analytics.FirebaseAnalytics.Calls);
    }

    [Fact]
    public void ContactFormReachesServer()
    {
        Run("wait 3",
            "click ContactManager.Open",
            "set ContactManager.categoryDropdown 1",
            "set ContactManager.mailAddressInput me@example.com",
            "click ContactManager.Send");

        Post post = Assert.Single(Server.Data.Posts, p => p.Path == "/FeedBack/Insert");
        Assert.Equal(("me@example.com", SaveData.GenerateId), (post.Form["mail"], post.Form["generate_id"]));
        // Dropdown index 1 is sent as the category text, and the message field arrives prefilled.
        Assert.Equal("Item not received", post.Form["category"]);
        Assert.StartsWith("Please input the item", post.Form["message"]);
    }

    [Fact]
    public void UnknownIdStillOpensTitleWithoutBonus()
    {
        Run("wait 3", "click TitleManager.TutorialSkip");
        string id = SaveData.GenerateId;
        Server.Data.Users.Clear();
        Restart();
        Run("wait 3");

        // With the user gone from the server, the launch still reaches Title, keeps the local id
        // and pays no bonus.
        Assert.Equal(("Title", id, 0), (Scene, SaveData.GenerateId, SaveData.CoinCount));
    }

    [Fact]
    public void ContactFormRefusesBadMailAddress()
    {
        Run("wait 3",
            "click ContactManager.Open",
            "set ContactManager.mailAddressInput me@example",
            "click ContactManager.Send");

        // An address with no dot in its domain must show the error and send nothing.
        Assert.True(Shown("ContactManager.errorText"));
        Assert.DoesNotContain(Server.Data.Posts, p => p.Path == "/FeedBack/Insert");
    }
}
