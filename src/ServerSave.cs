/*
 * Holds server-tunable game settings as static members. Most are PlayerPrefs-backed properties
 * with a fixed key and a default returned when nothing is stored. The rest are plain static fields
 * that live only in memory and start from their initializers each launch. The setters write
 * through PlayerPrefs.SetInt or SetString without calling Save. Two judge methods roll a number
 * from 0 to 99 and set a flag when the stored percentage is larger, so each percentage acts as a
 * probability.
 */
using UnityEngine;

public class ServerSave
{
    #region Definition Web ButtonSet1
    const string ServerUrlButtonUse2Save = "ServerUrlButtonUse2Save";
    /// <summary>
    /// Returns 0 until a value has been stored.
    /// </summary>
    public static int ServerUrlButtonUse2
    {
        get { return PlayerPrefs.GetInt(ServerUrlButtonUse2Save, 0); }
        set { PlayerPrefs.SetInt(ServerUrlButtonUse2Save, value); }
    }

    const string ServerButtonTitleString2Save = "ServerButtonTitleString2Save";
    public static string ServerButtonTitleString2
    {
        // Returns an empty string until a value has been stored; the other string settings in this
        // region behave the same way.
        get { return PlayerPrefs.GetString(ServerButtonTitleString2Save, string.Empty); }
        set { PlayerPrefs.SetString(ServerButtonTitleString2Save, value); }
    }

    const string ServerButtonTitleStringEN2Save = "ServerButtonTitleStringEN2Save";
    public static string ServerButtonTitleStringEN2
    {
        get { return PlayerPrefs.GetString(ServerButtonTitleStringEN2Save, string.Empty); }
        set { PlayerPrefs.SetString(ServerButtonTitleStringEN2Save, value); }
    }

    const string ServerButtonUrlString2Save = "ServerButtonUrlString2Save";
    public static string ServerButtonUrlString2
    {
        get { return PlayerPrefs.GetString(ServerButtonUrlString2Save, string.Empty); }
        set { PlayerPrefs.SetString(ServerButtonUrlString2Save, value); }
    }
    #endregion

    #region  レート関連
    /// <summary>
    /// In-memory only; back to 3 on each launch.
    /// </summary>
    public static int RateDialogShowCount = 3;
    public static int RateDialogInterval = 3;
    /// <summary>
    /// Empty until assigned at run time; not persisted.
    /// </summary>
    public static string RateDialogTitleJP = string.Empty;
    public static string RateDialogTitleUS = string.Empty;
    public static string RateDialogMessageJP = string.Empty;
    public static string RateDialogMessageUS = string.Empty;
    public static string RateDialogRateButtonJP = string.Empty;
    public static string RateDialogRateButtonUS = string.Empty;

    /// <summary>
    /// A second in-memory set of dialog texts, separate from the ones above and also empty until
    /// assigned.
    /// </summary>
    public static string RateDialogTitleJP4 = string.Empty;
    public static string RateDialogTitleUS4 = string.Empty;
    public static string RateDialogMessageJP4 = string.Empty;
    public static string RateDialogMessageUS4 = string.Empty;
    public static string RateDialogRateButtonJP4 = string.Empty;
    public static string RateDialogRateButtonUS4 = string.Empty;

    const string TitleRateDialogShowCountSave = "TitleRateDialogShowCountSave";
    /// <summary>
    /// Plain static field, 0 until assigned and not persisted.
    /// </summary>
    public static int RateDialogUse;
    public static int TitleRateDialogShowCount
    {
        // The default of 3 applies until a value has been stored.
        get { return PlayerPrefs.GetInt(TitleRateDialogShowCountSave, 3); }
        set { PlayerPrefs.SetInt(TitleRateDialogShowCountSave, value); }
    }

    const string TitleRateDialogActiveSave = "TitleRateDialogActiveSave";
    public static int TitleRateDialogActive
    {
        // Returns 1 until a value has been stored.
        get { return PlayerPrefs.GetInt(TitleRateDialogActiveSave, 1); }
        set { PlayerPrefs.SetInt(TitleRateDialogActiveSave, value); }
    }
    #endregion


    #region ライフ回復時間
    const string LifeRecoveryTimeSave = "LifeRecoveryTimeSave";
    public static int LifeRecoveryTime
    {
        // Returns 1200 until a value has been stored. LocalNotificationController multiplies it by
        // the lives still missing to get the full-life notice delay.
        get { return PlayerPrefs.GetInt(LifeRecoveryTimeSave, 1200); }
        set { PlayerPrefs.SetInt(LifeRecoveryTimeSave, value); }
    }
    #endregion

    #region ライフMAX回復回数
    const string LifeMaxSave = "LifeMaxSave";
    public static int LifeMax
    {
        // Returns 5 until a value has been stored. It is also the life cap that
        // LocalNotificationController checks.
        get { return PlayerPrefs.GetInt(LifeMaxSave, 5); }
        set { PlayerPrefs.SetInt(LifeMaxSave, value); }
    }
    #endregion

    #region ライフ回復無料化アクティベーション
    const string LifePurchasePriceSave = "LifePurchasePriceSave";
    public static int LifePurchasePrice
    {
        // Returns 50 until a value has been stored.
        get { return PlayerPrefs.GetInt(LifePurchasePriceSave, 50); }
        set { PlayerPrefs.SetInt(LifePurchasePriceSave, value); }
    }
    #endregion

    #region コンティニュー料金
    const string ContinueCostSave = "ContinueCostSave";
    public static int ContinueCost
    {
        // Returns 50 until a value has been stored.
        get { return PlayerPrefs.GetInt(ContinueCostSave, 50); }
        set { PlayerPrefs.SetInt(ContinueCostSave, value); }
    }
    #endregion

    #region ステージ名
    const string StageNameJPNSave = "StageNameJPNSave";
    public static string StageNameJPN
    {
        // Default text is used until the server value has been stored.
        get { return PlayerPrefs.GetString(StageNameJPNSave, "ステージ"); }
        set { PlayerPrefs.SetString(StageNameJPNSave, value); }
    }
    #endregion

    #region ステージ名
    const string StageNameEngSave = "StageNameEngSave";
    public static string StageNameEng
    {
        get { return PlayerPrefs.GetString(StageNameEngSave, "Stage"); }
        set { PlayerPrefs.SetString(StageNameEngSave, value); }
    }
    #endregion
    #region ワールドツアー名
    /// <summary>
    /// The key string ("WorldTourJPNSave") differs from the constant's name. Changing it would
    /// orphan values already stored under the old key.
    /// </summary>
    const string WorldTourNameJPNSave = "WorldTourJPNSave";
    public static string WorldTourNameJPN
    {
        get { return PlayerPrefs.GetString(WorldTourNameJPNSave, "ワールドツアー"); }
        set { PlayerPrefs.SetString(WorldTourNameJPNSave, value); }
    }
    #endregion
    #region ワールドツアー名
    /// <summary>
    /// Same key naming as the Japanese tour name, without "Name"; renaming it would likewise lose
    /// stored values.
    /// </summary>
    const string WorldTourNameEngSave = "WorldTourEngSave";
    public static string WorldTourNameEng
    {
        get { return PlayerPrefs.GetString(WorldTourNameEngSave, "WorldTour"); }
        set { PlayerPrefs.SetString(WorldTourNameEngSave, value); }
    }
    #endregion

    #region Definition ButtonSetNumber
    const string TitleButtonSetNumberSave = "TitleButtonSetNumberSave";
    public static int TitleButtonSetNumber
    {
        // Returns 0 until a value has been stored.
        get { return PlayerPrefs.GetInt(TitleButtonSetNumberSave, 0); }
        set { PlayerPrefs.SetInt(TitleButtonSetNumberSave, value); }
    }
    #endregion

    #region ガチャ料金
    const string GachaPriceSave = "GachaPriceSave";
    public static int GachaPrice
    {
        // Returns 50 until a value has been stored.
        get { return PlayerPrefs.GetInt(GachaPriceSave, 50); }
        set { PlayerPrefs.SetInt(GachaPriceSave, value); }
    }
    #endregion
    #region プレゼント出現率
    const string CoinEmergencePercentSave = "CoinEmergencePercentSave";
    public static int CoinEmergencePercent
    {
        // Returns 20 until a value has been stored.
        get { return PlayerPrefs.GetInt(CoinEmergencePercentSave, 20); }
        set { PlayerPrefs.SetInt(CoinEmergencePercentSave, value); }
    }
    #endregion

    #region コインプレゼント関係
    const string VideoCoinHitParcentSave = "VideoCoinHitParcentSave";
    public static int VideoCoinHitParcent
    {
        // Returns 20 until a value has been stored.
        get { return PlayerPrefs.GetInt(VideoCoinHitParcentSave, 20); }
        set { PlayerPrefs.SetInt(VideoCoinHitParcentSave, value); }
    }

    const string LifeVideoMaxSave = "LifeVideoMaxSave";
    public static int LifeVideoMax
    {
        // Returns 1 until a value has been stored.
        get { return PlayerPrefs.GetInt(LifeVideoMaxSave, 1); }
        set { PlayerPrefs.SetInt(LifeVideoMaxSave, value); }
    }

    const string ContinueVideoParcentSave = "ContinueVideoParcentSave";
    public static int ContinueVideoParcent
    {
        // Returns 20 until a value has been stored.
        get { return PlayerPrefs.GetInt(ContinueVideoParcentSave, 20); }
        set { PlayerPrefs.SetInt(ContinueVideoParcentSave, value); }
    }
    #endregion

    #region IronSource関係
    /// <summary>
    /// The constant and the property share this line. With the default of 0, IronSourceParcentJudge
    /// always sets the flag to false until a larger value is stored.
    /// </summary>
    const string IronSourceParcentSave = "IronSourceParcentSave"; public static int IronSourceParcent
    {
        get { return PlayerPrefs.GetInt(IronSourceParcentSave, 0); }
        set { PlayerPrefs.SetInt(IronSourceParcentSave, value); }
    }
    #region ワールドツアー表示確率
    const string IronSourceParcentWorldTourParcentSave = "IronSourceParcentWorldTourParcentSave";
    public static int IronSourceParcentWorldTourParcent
    {
        // Returns 50 until a value has been stored.
        get { return PlayerPrefs.GetInt(IronSourceParcentWorldTourParcentSave, 50); }
        set { PlayerPrefs.SetInt(IronSourceParcentWorldTourParcentSave, value); }
    }
    #endregion
    #region ステージ開始表示確率
    const string IronSourceParcentStageParcentSave = "IronSourceParcentStageParcentSave"; public static int IronSourceParcentStageParcent
    {
        // Returns 20 until a value has been stored.
        get { return PlayerPrefs.GetInt(IronSourceParcentStageParcentSave, 20); }
        set { PlayerPrefs.SetInt(IronSourceParcentStageParcentSave, value); }
    }
    #endregion

    /// <summary>
    /// Result of the last IronSourceParcentJudge call. It is false until that method runs and is
    /// not persisted.
    /// </summary>
    public static bool IsUseIronSource;
    public static void IronSourceParcentJudge()
    {
        // The integer Random.Range excludes its maximum, so the roll is 0 to 99. A percentage P
        // wins with chance P/100; for example, 20 wins on rolls 0 to 19. Values of 100 or more
        // always win, and 0 or less never win.
        var random = Random.Range(0, 100);
        if (IronSourceParcent > random)
        {
            IsUseIronSource = true;
            Debug.Log("IronSource使用");
        }
        else
        {
            IsUseIronSource = false;
        }
    }
    #region リワード
    const string IronSourceParcentRewardSave = "IronSourceParcentRewardSave";
    public static int IronSourceParcentReward
    {
        // Returns 0 until a value has been stored, so the reward judge sets its flag to false
        // until a larger value is stored.
        get { return PlayerPrefs.GetInt(IronSourceParcentRewardSave, 0); }
        set { PlayerPrefs.SetInt(IronSourceParcentRewardSave, value); }
    }
    /// <summary>
    /// Result of the last reward judge call, false until it runs and not persisted.
    /// </summary>
    public static bool IsUseIronSourceReward;
    public static void IronSourceParcentRewardJudge()
    {
        // Same 0-to-99 roll and comparison as IronSourceParcentJudge, using the reward percentage.
        var random = Random.Range(0, 100);
        if (IronSourceParcentReward > random)
        {
            IsUseIronSourceReward = true;
            Debug.Log("IronSource使用");
        }
        else
        {
            IsUseIronSourceReward = false;
        }
    }
    #endregion
    #endregion
}
