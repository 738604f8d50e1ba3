/*
 * Drives each menu through Run's scripted clicks, field sets and touches, captures the screen as
 * text with show, and checks that text along with the static save and game fields the menus set.
 * Some tests write save fields directly before the first Run, and several reach a match only to
 * leave it through WinMatch, which uses the point manager's debug buttons instead of play. Text
 * assertions match lines of the form path/field: value. The multi-line patterns rely on show
 * putting each such line on its own, separated by a newline.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus: stage select, level select, ranking, racket select with the gacha, play data and the
/// title's debug buttons. A list is scrolled by a finger dragged from the screen's centre (a row is
/// 145 pixels on the stage list, 100 on the ranking) or by its scrollbar: value 1 - k / (n - 1) puts
/// row k of n under the frame.
/// </summary>
public class MenuTests : PlayerTest
{
    /// <summary>
    /// Counts literal, non-overlapping occurrences; Regex.Escape stops dots, brackets and similar
    /// characters from acting as pattern syntax.
    /// </summary>
    static int Count(string shown, string text) => Regex.Matches(shown, Regex.Escape(text)).Count;

    /// <summary>Wins the match just opened at once: the debug button to match point, then a point.</summary>
    static void WinMatch() => Run("wait 3", "click PointManager.Win", "click PointManager.SetChenge true", "wait 12");

    [Fact]
    public void FreshStageSelectListsStageOneAndPlaysItForALife()
    {
        string list = Run("wait 3", "click TitleManager.StageSelectButton", "wait 2", "show");
        // Single throws if more than one stage node exists, so it also checks that the list has
        // one row.
        float rowY = UnityEngine.Object.FindObjectsOfType<StageSelectNode>().Single().transform.position.y;
        string game = Run("click StageSelectManager.BattleStartButton", "wait 3", "show");

        Assert.Equal(1, Count(list, "stageNumberText: Stage "));
        Assert.Contains("nextUI/stageNumberText: Stage 1", list);
        // The only row sits at y 960, within one pixel, the screen centre that the ranking drags
        // start from.
        Assert.Equal(960f, rowY, 1f);
        Assert.Equal(("Game", 4), (Scene, SaveData.LifeCount));
        // Stage 1 is fought against enemy racket 0, with 3 points to win and one set.
        Assert.Equal((1, 0, 3, 1), (StageMst.StageNumCheck, EnemyRacket.setNumber, PlayGameController.WinSetPoint, PlayGameController.SetCount));
        Assert.True(GameControllerBase.StageGame);
        Assert.Contains("StageContensCheck/title: Stage 1", game);
    }

    [Fact]
    public void ClearedStageListsTheNextOneSelected()
    {
        // WinMatch clears stage 1 through debug buttons instead of play.
        Run("wait 3", "click TitleManager.StageSelectButton", "wait 2", "click StageSelectManager.BattleStartButton");
        WinMatch();
        string list = Run("click PlayGameController.StageSelectButton", "wait 3", "show");
        string game = Run("click StageSelectManager.BattleStartButton", "wait 3", "show");

        // After a clear, the list shows the cleared stage and the next one, and Start opens the
        // next.
        Assert.Contains("clearUI/stageNumberText: Stage 1", list);
        Assert.Contains("nextUI/stageNumberText: Stage 2", list);
        Assert.Contains("StageContensCheck/title: Stage 2", game);
    }

    [Fact]
    public void ScrolledStageIsTheOnePlayed()
    {
        // StageOpen with 11 makes stage 11 the next stage before the list is built.
        Run("wait 3", "set TitleManager.stageOpenInput 11", "click TitleManager.StageOpen", "click TitleManager.StageSelectButton", "wait 2");
        // The scrollbar value is written straight to m_Value, with no drag, and the frame then
        // shows stage 4.
        string list = Run("set StageSelectManager.scrollbar.m_Value 0.3", "wait 1", "show");
        Run("click StageSelectManager.BattleStartButton", "wait 3");

        Assert.Contains("Stage 4", list);
        Assert.DoesNotContain("Stage 11", list);
        // Stage 4 uses enemy racket 0 and gimmick 1.
        Assert.Equal((4, 0), (StageMst.StageNumCheck, EnemyRacket.setNumber));
        Assert.Equal((true, 1), (PlayGameController.GimmickGame, PlayGameController.GimmickNumber));
    }

    [Fact]
    public void TrainingStageOpensTrainingWithItsDrill()
    {
        Run("wait 3", "set TitleManager.stageOpenInput 11", "click TitleManager.StageOpen", "click TitleManager.StageSelectButton", "wait 2");
        // Stage 11, the next stage after StageOpen 11, leads to the Training scene instead of
        // Game.
        string training = Run("click StageSelectManager.BattleStartButton", "wait 3", "show");

        Assert.Equal("Training", Scene);
        Assert.Equal(TrainingGameController.TrainingMenu.Break, TrainingSelectManager.menu);
        // Its drill is 30 seconds with one clear, and the training battle count is already raised
        // to 1.
        Assert.Equal((30f, 1, 1), (TrainingGameController.MaxTime, TrainingGameController.ClearCount, SaveData.TrainingBattleCountRecord));
        Assert.Contains("stageContensCheck/title: Stage 11", training);
    }

    [Fact]
    public void StageWithoutLivesOpensLifeShop()
    {
        // LifeNon empties the lives before Start is pressed.
        string shop = Run("wait 3", "click TitleManager.LifeNon", "click TitleManager.StageSelectButton", "wait 2",
            "click StageSelectManager.BattleStartButton", "wait 2", "show");

        // With 0 lives, Start stays on the stage list and opens the life shop, priced 50.
        Assert.Equal(("StageSelect", 0), (Scene, SaveData.LifeCount));
        Assert.Contains("lifeShopDialog/priceText: 50", shop);
    }

    [Fact]
    public void ChosenLevelDifficultyAndPointsReachTheMatch()
    {
        // Page change 1, then EnemySet 6, is shown as level 32 and fought as racket 31. Difficulty
        // 2 shows as Hard and points 5 as 5 points.
        Run("wait 3", "click TitleManager.LevelSelectButton", "wait 2", "click LevelSelectManager.EnemySelectButtonChenge 1",
            "click LevelSelectManager.EnemySet 6", "set LevelSelectManager.difficultySetDropdown 2", "set LevelSelectManager.pointsSetDropdown 5");
        string game = Run("click LevelSelectManager.BattleStart", "wait 3", "show");
        // Read while the match is still open, before TitleButton leaves it.
        bool levelGame = GameControllerBase.LevelSelectGame;
        // Returning to the level list checks that the difficulty and level choices were kept.
        string again = Run("click PlayGameController.TitleButton", "wait 3", "click TitleManager.LevelSelectButton", "wait 2", "show");

        Assert.True(levelGame);
        Assert.Contains("CpuBattleStatusCheck/nameText: Lv.   32", game);
        Assert.Contains("CpuBattleStatusCheck/rankText:  :  Hard", game);
        Assert.Contains("CpuBattleStatusCheck/levelText: 5 points 3  sets", game);
        // SetCount stays 3 because only the points were changed.
        Assert.Equal((31, 5, 3), (EnemyRacket.setNumber, PlayGameController.WinSetPoint, PlayGameController.SetCount));
        Assert.Contains("difficultySetDropdown/captionText: Hard", again);
        Assert.Contains("enemySelectOriginal(Clone)/levelText: 32", again);
    }

    [Fact]
    public void MedalsWonShowOnTheLevel()
    {
        // Difficulty 1 on the level shown as 3.
        Run("wait 3", "click TitleManager.LevelSelectButton", "wait 2", "click LevelSelectManager.EnemySet 2",
            "set LevelSelectManager.difficultySetDropdown 1", "click LevelSelectManager.BattleStart");
        WinMatch();
        Run("click PlayGameController.LevelSelectButton", "wait 3");
        string levels = Run("show");

        // Exactly two medal lines sit between level 3's line and level 4's, so both medals belong
        // to level 3.
        Assert.Matches("levelText: 3\n([^\n]*/medal\\d/Text: medal\n){2}[^\n]*levelText: 4\n", levels);
        Assert.Equal(2, Count(levels, "Text: medal"));
        // The save records the same 2 for level 3.
        Assert.Equal(2, SaveData.LevelSelectClearLoad(3));
    }

    [Fact]
    public void FirstRankingVisitAsksNameAndCountryWhichAreKept()
    {
        // A first visit shows the user setting dialog.
        Run("wait 3", "click TitleManager.RankingButton", "wait 2");
        bool asked = Shown("RankingManager.userSettingDialog");
        // Name and country are set, then saved, then the dialog is closed.
        Run("set UserDataSetting.playerNameInput Taro", "click UserDataSetting.CountrySelect 5", "click UserDataSetting.DataSetButton",
            "click RankingManager.UserSettingDialogOff");
        // Restart checks that the choice survives reloading and that the dialog is not asked
        // again.
        Restart();
        string ranking = Run("wait 3", "click TitleManager.RankingButton", "wait 2", "show");

        Assert.True(asked);
        Assert.False(Shown("RankingManager.userSettingDialog"));
        Assert.Equal(("Taro", 5), (SaveData.UserName, SaveData.CountrySelect));
        // The player is listed at 101st under the new name.
        Assert.Matches("rankingNumberText: 101st\n[^\n]*nameText: Taro\n", ranking);
    }

    [Fact]
    public void LockedOpponentIsNotFoughtTheAllowedOneIs()
    {
        // UserDataSet 1 skips the name dialog, and the player starts ranked 5.
        SaveData.UserDataSet = 1;
        SaveData.PlayerRankingNumber = 5;
        // The finger goes down at the centre and drags up 100 pixels, one ranking row, and is
        // still held when vsNumber is read.
        Run("wait 3", "click TitleManager.RankingButton", "wait 2", "touch 540 960", "touch 540 860", "wait 0.5");
        int allowed = RankingManager.vsNumber;
        // A second row further, then release; Start still fights opponent 5.
        Run("touch 540 760", "release", "wait 0.5");
        string game = Run("click RankingManager.BattleStart", "wait 3", "show");

        Assert.Equal(5, allowed);
        // The battle count rises to 1, and the match is not a stage game.
        Assert.Equal(("Game", 5, 1), (Scene, EnemyRacket.setNumber, SaveData.WorldTourBattleCountRecord));
        Assert.Contains("WorldBattleStatusCheck/nameText:  : Daniyar Serikov", game);
        Assert.False(GameControllerBase.StageGame);
    }

    [Fact]
    public void OwnedRacketEquipsAndPlaysTheNextMatch()
    {
        // AllRacketOpen makes every racket owned, and TouchScrollSet 5 scrolls the list to racket
        // 5.
        Run("wait 3", "click TitleManager.AllRacketOpen", "click TitleManager.RacketSelectButton", "wait 2",
            "click RacketSelectManager.TouchScrollSet 5", "wait 2");
        // Select equips the racket, and the captured screen shows its name.
        string focused = Run("click RacketSelectManager.Select", "show");
        Run("click RacketSelectManager.TitleButton", "wait 3", "click TitleManager.LevelSelectButton", "wait 2",
            "click LevelSelectManager.BattleStart", "wait 3");

        RacketModelData racket = RacketData.racketModlData[5];
        Assert.Contains("RacketSelectManager/nameText_White: " + racket.nameEng, focused);
        Assert.Equal((5, racket.racketID), (SaveData.PlayerSelectRacket, SaveData.UseRacket));
        // Entry 5's number and power are what the next match's racket script holds.
        Assert.Equal((5, racket.power), ((int)Held("RacketPlay.playerRacketNumber"), (float)Held("RacketPlay.powerRank")));
    }

    [Fact]
    public void RacketChosenByNumberIsTheOneSaved()
    {
        // SelectAction 5 saves the same result as scrolling followed by Select.
        Run("wait 3", "click TitleManager.AllRacketOpen", "click TitleManager.RacketSelectButton", "wait 2", "click RacketSelectManager.SelectAction 5");

        Assert.Equal((5, RacketData.racketModlData[5].racketID), (SaveData.PlayerSelectRacket, SaveData.UseRacket));
    }

    [Fact]
    public void LockedRacketShowsHowItIsUnlocked()
    {
        // Without AllRacketOpen, racket 3 is locked and shown as ???????, with its world rank 66
        // and stage 210 requirements.
        string list = Run("wait 3", "click TitleManager.RacketSelectButton", "wait 2", "click RacketSelectManager.TouchScrollSet 3", "wait 2",
            "click RacketSelectManager.Select", "show");
        bool progressDialog = Shown("RacketSelectManager.nonRacketSelectDialog");
        // Racket 20 opens a different dialog, and neither selection changes the saved racket 0.
        Run("click RacketSelectManager.NonRacketSelectDialogOff", "click RacketSelectManager.TouchScrollSet 20", "wait 2", "click RacketSelectManager.Select");

        Assert.Contains("RacketSelectManager/nameText_White: ???????", list);
        Assert.Contains("worldLock/worldOpenRankText: 66", list);
        Assert.Contains("stageLock/stageOpenRackText: 210", list);
        Assert.True(progressDialog);
        Assert.True(Shown("RacketSelectManager.nonGachaRacketSelectDialog"));
        Assert.Equal(0, SaveData.PlayerSelectRacket);
    }

    [Fact]
    public void GachaDrawTakesThePriceAndShowsTheNewRacket()
    {
        // CoinAdd gives 1000 coins, as the currency test shows, so 950 after the draw means it
        // cost 50.
        string result = Run("wait 3", "click TitleManager.CoinAdd", "click TitleManager.RacketSelectButton", "wait 2",
            "click GachaManager.GachaPlayDialogOn", "click GachaManager.GachaStart", "wait 4", "show");

        // Skip(1) leaves out the first entry; exactly one other racket must be open after the
        // draw.
        int won = RacketData.racketModlData.Skip(1).Single(r => SaveData.RacketOpenLoad(r.racketID) == 1).racketID;
        Assert.Equal((950, 1), (SaveData.CoinCount, SaveData.GachaPlayCount));
        // Entries are looked up at racketID minus 1, the same offset OpenSetting adds when
        // recording owned rackets in the offline tests.
        Assert.Contains("gachaResultDialog/getRacketNameText: You got " + RacketData.racketModlData[won - 1].nameEng, result);
        // Owned 02 counts the racket already open and the new one, out of 40.
        Assert.Contains("haveRacketCountText: Owned 02/40", result);
        Assert.Contains("RacketSelectManager/nameText_White: " + RacketData.racketModlData[won - 1].nameEng, result);
    }

    [Fact]
    public void GachaDrawOnOwnedRacketsRaisesALevel()
    {
        // With every racket owned, the draw raises a level instead, and GachaSkip shows the result
        // at once.
        string result = Run("wait 3", "click TitleManager.AllRacketOpen", "click TitleManager.CoinAdd", "click TitleManager.RacketSelectButton", "wait 2",
            "click GachaManager.GachaPlayDialogOn", "click GachaManager.GachaStart", "click GachaManager.GachaSkip", "show");

        // Exactly one racket is at level 1 after the draw.
        RacketModelData raised = RacketData.racketModlData.Single(r => SaveData.RacketLevelLoad(r.racketID) == 1);
        Assert.Equal(950, SaveData.CoinCount);
        Assert.Contains("getRacketNameText: The number of stars in the " + raised.nameEng + " has increased", result);
    }

    [Fact]
    public void OddsListTheRacketsBelowMaxLevelEqually()
    {
        // Racket 40 at max level drops out of the odds.
        SaveData.RacketLevelRecord(40, RacketData.maxLevel);
        string odds = Run("wait 3", "click TitleManager.RacketSelectButton", "wait 2", "click GachaManager.GachaPlayDialogOn",
            "click GachaManager.PercentCheck", "wait 1", "show");

        // 29 rackets at 100 / 29 = 3.448% each.
        Assert.Equal(29, Count(odds, "percentText: 3.448%"));
        Assert.Contains("nameText: " + RacketData.racketModlData[10].nameEng, odds);
        // Index 39 is racket 40, the one at max level.
        Assert.DoesNotContain("nameText: " + RacketData.racketModlData[39].nameEng, odds);
    }

    [Fact]
    public void PlayDataShowsWhatMatchesLeftAndResetClearsIt()
    {
        // A free battle won through debug buttons gives one battle and one win.
        Run("wait 3", "click TitleManager.LevelSelectButton", "wait 2", "click LevelSelectManager.BattleStart");
        WinMatch();
        string data = Run("click PlayGameController.TitleButton", "wait 3", "click TitleManager.PlayDataButton", "wait 2", "show");
        string reset = Run("click PlayDataManager.DataResetDialogOn", "click PlayDataManager.DataReset", "click PlayDataManager.DataResetDialogOff", "show");

        Assert.Contains("battleCountDataText: 1 times", data);
        Assert.Contains("winCountDataText: 1 times", data);
        Assert.Contains("winPercentDataText: 100 %", data);
        // One medal out of 300.
        Assert.Contains("mdalCountDataText: 1/300", data);
        // Reset brings the counts, the percentage and the play time back to zero.
        Assert.Contains("battleCountDataText: 0 times", reset);
        Assert.Contains("winPercentDataText: 0 %", reset);
        Assert.Contains("playTimeDataText: 00:00:00", reset);
        Assert.Equal(0, SaveData.FreeWinCountRecord);
    }

    [Fact]
    public void DebugCurrencyButtonsAddAndTakeAway()
    {
        // The add buttons give 1000 coins, 1000 points and 6 lives.
        string added = Run("wait 3", "click TitleManager.CoinAdd", "click TitleManager.PointAdd", "click TitleManager.LifeAdd", "wait 2", "show");
        // LifeNon and CurrencyReset take all three to 0.
        string taken = Run("click TitleManager.LifeNon", "click TitleManager.CurrencyReset", "wait 2", "show");

        Assert.Contains("CoinCount/uILabel: 1000", added);
        Assert.Contains("PointCount/uILabel: 1000", added);
        Assert.Contains("LifeCount/uILabel: 6", added);
        Assert.Contains("CoinCount/uILabel: 0", taken);
        Assert.Contains("PointCount/uILabel: 0", taken);
        Assert.Contains("LifeCount/uILabel: 0", taken);
    }

    [Fact]
    public void DebugProgressButtonsOpenRacketsRankAndStages()
    {
        // StageOpen 30 makes stage 30 the next stage, which records 29 as the highest cleared.
        Run("wait 3", "click TitleManager.AllRacketOpen", "click TitleManager.RankingTop", "set TitleManager.stageOpenInput 30", "click TitleManager.StageOpen");
        string rackets = Run("click TitleManager.RacketSelectButton", "wait 2", "show");
        string ranking = Run("click RacketSelectManager.TitleButton", "wait 3", "click TitleManager.RankingButton", "wait 2", "show");
        string stages = Run("click RankingManager.TitleButton", "wait 3", "click TitleManager.StageSelectButton", "wait 2", "show");

        Assert.Contains("haveRacketCountText: Owned 40/40", rackets);
        // RankingTop puts the player at 1st.
        Assert.Matches("RankingListOriginal\\(Clone\\)/rankingNumberText: 1st\n[^\n]*nameText: Player\n", ranking);
        Assert.Contains("nextUI/stageNumberText: Stage 30", stages);
        Assert.Equal(29, SaveData.MaxClearStage);
    }

    [Fact]
    public void DebugResetKeepsOnlyTheId()
    {
        Run("wait 3");
        // The id is read once the title has loaded, then compared after AllReset.
        string id = SaveData.GenerateId;
        Run("click TitleManager.CoinAdd", "click TitleManager.AllRacketOpen", "click TitleManager.AllReset");

        Assert.Equal((id, 0, 0), (SaveData.GenerateId, SaveData.CoinCount, SaveData.PlayerSelectRacket));
        // Only racket 1 stays open after the reset.
        Assert.Equal(new[] { 1 }, RacketData.racketModlData.Where(r => SaveData.RacketOpenLoad(r.racketID) == 1).Select(r => r.racketID));
    }

    [Fact]
    public void DebugSwitchShowsDebugUi()
    {
        // DebugChenge toggles: the first press turns debug on, the second turns it off.
        Run("wait 3", "click TitleManager.DebugChenge");
        bool on = GameControllerBase.IsDebug && Shown("TitleManager.debugUI");
        Run("click TitleManager.DebugChenge");

        Assert.True(on);
        Assert.False(GameControllerBase.IsDebug || Shown("TitleManager.debugUI"));
    }

    [Fact]
    public void PlaneCheckSliderSizesThePlane()
    {
        // The slider's value is shown in the plane debug text.
        string shown = Run("wait 3", "click TitleManager.PlaneCheckMove", "wait 2", "set PlaneDebug.slider 1.5", "show");
        Run("click PlaneDebug.Title", "wait 2");

        Assert.Contains("PlaneDebug/text: 1.5", shown);
        Assert.Equal("Title", Scene);
    }

    [Fact]
    public void TestRacketSelectGlobeTurnsToJapan()
    {
        Run("wait 3", "click TitleManager.GlobeMove", "wait 2");
        Transform model = ((Animator)Held("GlobeMotion.anim")).transform;
        // The rotation is set by hand so RotationButton has somewhere to turn from; it must end at
        // identity.
        model.localRotation = Quaternion.Euler(0f, 90f, 0f); // where the globe's idle animation left it
        Run("click GlobeMotion.RotationButton", "wait 2");

        Assert.True(Shown("GlobeMotion.particle"));
        Assert.True(model.localRotation == Quaternion.identity);
    }

    /// <summary>The offline gimmick picker opened on gimmick start, then pressed round the whole list.</summary>
    [Theory]
    [InlineData(7, false)]
    [InlineData(3, true)]
    public void GimmickPickerShowsTheGimmickPickedAllRound(int start, bool up)
    {
        // Set before the setting scene opens so that the picker starts there.
        OffLineBattleSettingManager.GimmickNumber = start;
        Run("wait 3", "click TitleManager.OffLineBattle", "wait 2");
        Transform view = GameObject.Find("GimmickScroll").transform.Find("viewPort");
        // Each of the eight presses is checked, so a node out of step with GimmickNumber fails at
        // that press.
        for (int i = 0; i < 8; i++)
        {
            Run("click OffLineBattleSettingManager.GimmickChange " + (up ? "true" : "false"), "wait 0.2");
            // The centred node is the one whose y cancels the viewport's y to within 1. If none is
            // centred, the result is null and the assert fails.
            string picked = view.Cast<Transform>().FirstOrDefault(n => n.gameObject.activeSelf && Mathf.Abs(n.localPosition.y + view.localPosition.y) < 1f)?.name;
            Assert.Equal(OffLineBattleSettingManager.GimmickNumber.ToString(), picked);
        }
    }
}
