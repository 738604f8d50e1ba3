/*
 * Drives the player through the life, coin, point and login-bonus shops by feeding Run step
 * strings such as wait, click and show, then checks SaveData, recorded server posts and shown
 * objects. Server.Data settings are edited before Restart so that the next launch reads them.
 * Static switches such as ProductBuyer.AnswerPaid and CF.Ad.AdLauncher.NoFill are reset in finally
 * blocks, so a failing step cannot leave them set for later tests.
 */
using System.Text.RegularExpressions;
using GameServer;
using JALNEDOR.Purchase4.Android.Consumable;
using UnityEngine;
using Xunit;

public class ShopTests : PlayerTest
{
    [Fact]
    public void StageSpendsLifeThatComesBackWithTime()
    {
        // Set before Restart so the launched game reads it; the asserts below expect one life back
        // within the eight-second wait.
        Server.Data.Setting(6).int2 = 10;
        Restart();
        Run("wait 3", "click TitleManager.StageSelectButton", "wait 2", "click StageSelectManager.BattleStartButton");
        // Starting the battle takes one life, leaving 4.
        Assert.Equal(4, SaveData.LifeCount);
        Restart();
        string title = Run("wait 3", "show");
        Run("wait 8");

        // The title text was captured before the wait, so the timer still reads under ten seconds
        // and the label still shows 4.
        Assert.Matches(new Regex(@"LifeButton/lifeRecoveryText: 00:0\d"), title);
        Assert.Contains("LifeCount/uILabel: 4", title);
        Assert.Equal(5, SaveData.LifeCount);
    }

    [Fact]
    public void LifeShopRefillsForCoinsElseOpensCoinShop()
    {
        Run("wait 3");
        SaveData.CoinCount = 50;
        string bought = Run("click ShopActive.ActiveButton", "click LifeShop.LifePurchase", "show");
        string refused = Run("click LifeShop.LifePurchase", "show");

        Assert.Contains("lifeShopDialog/lifeAddText: 5 ping-pong balls have increased.", bought);
        // Buying five lives spends all 50 coins, so the second click has nothing to spend and must
        // open the coin shop instead.
        Assert.Equal((10, 0), (SaveData.LifeCount, SaveData.CoinCount));
        Assert.DoesNotContain("lifeShopDialog", refused);
        Assert.Contains("coinShopDialog/purchaseShopButtonOriginal(Clone)/priceNumText: ￥240", refused);
    }

    [Fact]
    public void LifeShopVideoRefillsTwoLivesOnceADay()
    {
        Run("wait 3", "click TitleManager.TutorialSkip", "click TitleManager.LifeNon", "click ShopActive.ActiveButton");
        Assert.True(Shown("LifeShop.videoOn"));
        Run("click LifeShop.VideoRecovery", "wait 2", "click LifeShop.LifeRecoveryDialogOff", "click ShopActive.ActiveButton");

        Assert.Equal(2, SaveData.LifeCount);
        Assert.False(Shown("LifeShop.videoOn"));
        // Moving the login date back a day makes the next launch count as a new day, which is
        // expected to restore the video refill.
        SaveData.LoginBonusGetDate = System.DateTime.Now.AddDays(-1).ToString();
        Restart();
        Run("wait 3");
        Assert.Equal(1, SaveData.VideoLifeCount);
    }

    [Fact]
    public void PointShopSellsPointsForCoins()
    {
        Run("wait 3");
        SaveData.CoinCount = 150;
        Run("click ShopActive.ActiveButton",
            "click TitleManager.DialogOn LifeShop.coinShopDialog",
            "click ShopActive.ActiveButton",
            "click PointShopNode.PurchaseCheck",
            "click PointShop.PointPurchase");
        // 150 coins minus the 120-coin price leaves 30. That is too few for a second purchase, so
        // the repeat changes nothing and shows notEnoughDialog.
        Assert.Equal((30, 100), (SaveData.CoinCount, SaveData.PointCount));
        Run("click PointShopNode.PurchaseCheck", "click PointShop.PointPurchase");

        Assert.Equal((30, 100), (SaveData.CoinCount, SaveData.PointCount));
        Assert.NotNull(GameObject.Find("notEnoughDialog"));
    }

    [Fact]
    public void CoinShopPurchaseFailsUnlessBillingAnswersPaid()
    {
        Run("wait 3");
        string shop = Run("click ShopActive.ActiveButton", "click LifeShop.LifePurchase", "show");
        Run("click PurchaseShop.PurchaseButton", "wait 0.5");

        Assert.Equal(6, Regex.Matches(shop, "priceNumText").Count);
        Assert.True(Shown("PurchaseShopManager.failure"));
        Assert.Equal(0, SaveData.CoinCount);
        // Without AnswerPaid the purchase shows failure and grants nothing; with it, the same
        // button grants 100 coins. The flag is cleared in finally so that other tests still see
        // billing fail.
        ProductBuyer.AnswerPaid = true;
        try
        {
            Run("click PurchaseShop.PurchaseButton", "wait 0.5");
        }
        finally
        {
            ProductBuyer.AnswerPaid = false;
        }
        Assert.True(Shown("PurchaseShopManager.success"));
        Assert.Equal(100, SaveData.CoinCount);
    }

    [Fact]
    public void LoginBonusVideoPaysTheBonusAgainOnce()
    {
        Run("wait 3", "click TitleManager.TutorialSkip");
        Restart();
        Run("wait 3", "click LoginBonusManager.VideoShow", "wait 3");

        // Twice the 20-coin daily bonus, because the video pays it once more.
        Assert.Equal(40, SaveData.CoinCount);
        Assert.True(Shown("LoginBonusManager.rewardGetDialog"));
        Assert.Contains(Server.Data.Posts, p => p.Path == "/GameHistory/InsertVideo" && p.Form["type_id"] == "2");
    }

    [Fact]
    public void VideoAskedForWhilePausedWithNoAdReleasesTheOverlay()
    {
        Server.Data.Setting(11).int1 = 100;
        // With no ad to show, the paused game must still hide its loading overlay within the
        // 16-second wait.
        CF.Ad.AdLauncher.NoFill = true;
        try
        {
            Restart();
            Run("wait 3", "click TitleManager.RankingButton", "wait 3", "click RankingManager.BattleStart", "wait 4",
                "click PlayGameController.ForcedPauseButton", "click PlayGameController.VideoCheck", "wait 16");
        }
        finally
        {
            CF.Ad.AdLauncher.NoFill = false;
        }

        Assert.False(Shown("MainManager.loadingObject"));
    }

    [Fact]
    public void LivesComeBackWhileGameIsClosed()
    {
        Server.Data.Setting(6).int2 = 10;
        Restart();
        Run("wait 3");
        SaveData.LifeCount = 2;
        // 25 seconds away adds two lives, taking 2 to 4, and the leftover seconds are expected in
        // LifeCounter.
        SaveData.LifeMoveTime = System.DateTime.Now.AddSeconds(-25).ToString();
        Restart();
        Run("wait 1");

        Assert.Equal(4, SaveData.LifeCount);
        Assert.InRange(SaveData.LifeCounter, 2f, 5f);
    }
}
