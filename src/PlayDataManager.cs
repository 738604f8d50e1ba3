/*
 * Fills a statistics screen from saved records. On Start it registers Title as the back action,
 * starts the title music, and computes battle, win, racket, medal, shot, rally and serve figures
 * once. Only the play-time text refreshes every frame. Each percentage goes through ParcentMathf,
 * which turns a zero total into "0 %" instead of dividing. DataReset zeroes the counters and play
 * time and then re-runs Initialize so the labels show the cleared values. It leaves racket unlocks
 * and medal counts untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayDataManager : MonoBehaviour
{
    [SerializeField] private Text playTimeDataText = null;
    [SerializeField] private Text battleCountDataText = null;
    [SerializeField] private Text winCountDataText = null;
    [SerializeField] private Text winPercentDataText = null;
    [SerializeField] private Text racketCountDataText = null;
    [SerializeField] private Text mdalCountDataText = null;
    [SerializeField] private Text driveParcentDataText = null;
    [SerializeField] private Text cutParcentDataText = null;
    [SerializeField] private Text curveLeftParcentDataText = null;
    [SerializeField] private Text curveRightParcentDataText = null;
    [SerializeField] private Text outParcentDataText = null;
    [SerializeField] private Text RallyCountDataText = null;
    [SerializeField] private Text crossParcentDataText = null;
    [SerializeField] private Text serviceAceParcentDataText = null;
    [SerializeField] private Text returnAceParcentDataText = null;
    [SerializeField] private GameObject dataResetDialog = null;
    [SerializeField] private GameObject debugObje = null;

    /// <summary>
    /// Runs its steps in order: register the back action, set full BGM volume before playing the
    /// title track, fill the labels, then show the debug object only in debug builds.
    /// </summary>
    void Start()
    {
        OldMainManager.NewSceneBackAction(Title);
        SoundManager.Volume.Bgm = 1;
        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());

        Initialize();
        debugObje.SetActive(GameControllerBase.IsDebug);
    }

    /// <summary>
    /// Re-reads the total every frame, so the time label follows AllPlayTime as it grows.
    /// </summary>
    private void Update()
    {
        PlayTimeCheck();
    }

    private void Initialize()
    {
        BattleCountCheck();
        RacketCountCheck();
        MedalCountCheck();
        SpinCheck();
        RallyCountCheck();

        ServiceAceParcentCheck();
        ReturnAceParcentCheck();
    }

    /// <summary>
    /// Splits a count of seconds into h:mm:ss. Example: 3725.6 gives Hour 1 with 125.6 left, then
    /// Min 2 with 5.6 left, then Sec 5, which shows "01:02:05". The "00" format pads to at least
    /// two digits, so 123 hours still prints as "123".
    /// </summary>
    private void PlayTimeCheck()
    {
        float allTime = OldMainManager.Instance.AllPlayTime;
        int Hour = (int)(allTime / 3600);
        allTime -= Hour * 3600;
        // The cast comes before the division, so this is integer division and drops the fractional
        // seconds.
        int Min = (int)allTime / 60;
        allTime -= Min * 60;
        int Sec = (int)allTime;

        playTimeDataText.text = Hour.ToString("00") + ":" + Min.ToString("00") + ":" + Sec.ToString("00");
    }

    /// <summary>
    /// Sums five per-mode battle counts and passes the total down the chain WinCountCheck then
    /// WinParcentCheck. This way the win rate uses the same total that is displayed.
    /// </summary>
    private void BattleCountCheck()
    {
        int battleCount = 0;
        battleCount += SaveData.WorldTourBattleCountRecord;
        battleCount += SaveData.StageBattleCountRecord;
        battleCount += SaveData.GimmickBattleCountRecord;
        battleCount += SaveData.TrainingBattleCountRecord;
        battleCount += SaveData.FreeBattleCountRecord;

        // Localization key "230" is appended as the unit. The win count label uses the same key.
        battleCountDataText.text = battleCount.ToString() + " " + Localization.GetText("230");

        WinCountCheck(battleCount);
    }

    private void WinCountCheck(int battleCount)
    {
        int winCount = 0;
        winCount += SaveData.WorldTourWinCountRecord;
        winCount += SaveData.StageWinCountRecord;
        winCount += SaveData.GimmickWinCountRecord;
        winCount += SaveData.TrainingWinCountRecord;
        winCount += SaveData.FreeWinCountRecord;

        winCountDataText.text = winCount.ToString() + " " + Localization.GetText("230");

        WinParcentCheck(battleCount, winCount);
    }

    private void WinParcentCheck(int battleCount, int winCount)
    {
        ParcentMathf(winCount, battleCount, winPercentDataText);
    }

    /// <summary>
    /// Counts only rackets whose stored open flag is exactly 1 and shows the result as
    /// "opened/total".
    /// </summary>
    private void RacketCountCheck()
    {
        RacketModelData[] racketData = RacketData.racketModlData;

        int GetRaketCount = 0;

        for (int count = 0; count < racketData.Length; count++)
        {
            if (SaveData.RacketOpenLoad(racketData[count].racketID) == 1)
            {
                GetRaketCount += 1;
            }
        }

        racketCountDataText.text = GetRaketCount.ToString() + "/" + racketData.Length.ToString();

    }

    /// <summary>
    /// Sums the saved medal counts at indices 0 to 2. The denominator allows three per entry in
    /// EnemyAI.aiPara, so 10 opponents give "/30".
    /// </summary>
    private void MedalCountCheck()
    {
        int GetMedalCount = 0;
        for (int count = 0; count < 3; count++)
        {
            GetMedalCount += SaveData.MedalCountSaveLoad(count);
        }

        mdalCountDataText.text = GetMedalCount.ToString() + "/" + (EnemyAI.aiPara.Count * 3).ToString();
    }

    /// <summary>
    /// The four shot kinds share one total, so their percentages add up to about 100, give or take
    /// rounding. The same total is then the denominator for the out and cross rates.
    /// </summary>
    private void SpinCheck()
    {
        int driveCount = SaveData.SpinDriveCount;
        int cutCount = SaveData.SpinCutCount;
        int curveLeftCount = SaveData.SpinCurveLeftCount;
        int curveRightCount = SaveData.SpinCurveRightCount;

        int allCount = driveCount + cutCount + curveLeftCount + curveRightCount;

        ParcentMathf(driveCount, allCount, driveParcentDataText);
        ParcentMathf(cutCount, allCount, cutParcentDataText);
        ParcentMathf(curveLeftCount, allCount, curveLeftParcentDataText);
        ParcentMathf(curveRightCount, allCount, curveRightParcentDataText);

        Debug.Log("打った数 : " + allCount + "、ドライブ : " + driveCount + "、カット : " + cutCount + "、左カーブ : " + curveLeftCount + "、右カーブ : " + curveRightCount);

        OutParcentCheck(allCount);
        CrossParcentCheck(allCount);
    }

    private void OutParcentCheck(int hitCount)
    {
        ParcentMathf(SaveData.OutHitCount, hitCount, outParcentDataText);
    }

    private void CrossParcentCheck(int hitCount)
    {
        ParcentMathf(SaveData.CrossHitCount, hitCount, crossParcentDataText);
    }

    /// <summary>
    /// Averages the ten saved rally slots and skips any slot at zero or below, then truncates the
    /// result. Example: slots 10, 0 and 5 with the rest 0 give (10+5)/2 = 7.5, which shows as 7.
    /// </summary>
    private void RallyCountCheck()
    {
        float averageNum = 0;
        int numbercount = 0;
        string slotsText = string.Empty;
        for (int count = 0; count < 10; count++)
        {
            slotsText += SaveData.RallyAverageLoad(count) + " : ";
            if (SaveData.RallyAverageLoad(count) <= 0)
                continue;

            numbercount++;
            averageNum += SaveData.RallyAverageLoad(count);

        }

        // Prevents a division by zero when no slot holds a positive value.
        if (numbercount == 0)
            averageNum = 0;
        else
            averageNum = (int)(averageNum / numbercount);

        RallyCountDataText.text = averageNum.ToString() + " " + Localization.GetText("231");

        Debug.Log(slotsText + "で、" + SaveData.RallyAverageNumber + "番目");
    }

    private void ServiceAceParcentCheck()
    {
        ParcentMathf(SaveData.ServiceAceCount, SaveData.ServeCount, serviceAceParcentDataText);
    }

    private void ReturnAceParcentCheck()
    {
        ParcentMathf(SaveData.ServeReturnAceCount, SaveData.ServeReturnCount, returnAceParcentDataText);
    }

    /// <summary>
    /// Returns a percentage with at most two decimals: the ratio is scaled by 10000, rounded, then
    /// divided by 100. Example: 1 of 3 gives 3333.33, which rounds to 3333 and shows "33.33 %". A
    /// zero or negative total shows "0 %".
    /// </summary>
    private void ParcentMathf(float count, float total, Text text)
    {
        if (total <= 0)
        {
            text.text = "0 %";
            return;
        }
        float percent = 0;
        percent = count / total;
        percent *= 10000;
        percent = Mathf.RoundToInt(percent);
        percent /= 100;
        text.text = percent.ToString() + " %";
    }

    /// <summary>
    /// Clears play time, the per-mode battle and win records, the shot, serve, out and cross
    /// counters, the rally slot index, and all ten rally slots. Racket unlocks and medal counts are
    /// not cleared.
    /// </summary>
    public void DataReset()
    {
        OldMainManager.Instance.AllPlayTime = 0;

        SaveData.WorldTourBattleCountRecord = 0;
        SaveData.StageBattleCountRecord = 0;
        SaveData.GimmickBattleCountRecord = 0;
        SaveData.TrainingBattleCountRecord = 0;
        SaveData.FreeBattleCountRecord = 0;

        SaveData.WorldTourWinCountRecord = 0;
        SaveData.StageWinCountRecord = 0;
        SaveData.GimmickWinCountRecord = 0;
        SaveData.TrainingWinCountRecord = 0;
        SaveData.FreeWinCountRecord = 0;

        SaveData.SpinDriveCount = 0;
        SaveData.SpinCutCount = 0;
        SaveData.SpinCurveLeftCount = 0;
        SaveData.SpinCurveRightCount = 0;

        SaveData.ServeCount = 0;
        SaveData.ServiceAceCount = 0;
        SaveData.ServeReturnCount = 0;
        SaveData.ServeReturnAceCount = 0;

        SaveData.OutHitCount = 0;
        SaveData.CrossHitCount = 0;

        SaveData.RallyAverageNumber = 0;
        for (int count = 0; count < 10; count++)
        {
            SaveData.RallyAverageRecord(count, 0);
        }

        // Redraws every label except play time, which Update refreshes on the next frame.
        Initialize();
    }

    public void DataResetDialogOn()
    {
        DialogActive(true, dataResetDialog);
    }

    public void DataResetDialogOff()
    {
        DialogActive(false, dataResetDialog);
    }

    private void DialogActive(bool on, GameObject dialogObje)
    {
        OldMainManager.DialogActive(on, dialogObje);
    }

    /// <summary>
    /// Fades to the title scene. Start also registers this method as the back action.
    /// </summary>
    public void Title()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }
}
