/*
 * Runs rewarded-video ads for callers of RewardStart, through either the serialized AdLauncher or
 * IronSourceManager, as ServerSave chooses. RewardStart stores start, reward and close callbacks
 * and starts a load behind a loading overlay with the back button locked. Ad callbacks only set
 * flags. Update polls them each frame: it shows the ad once one is available, then runs the reward
 * and close callbacks, hides the overlay and requests the next load. A fifteen-second unscaled
 * timeout hides the overlay if nothing else has.
 */
using System.Collections;
using UnityEngine;
using CF.Ad;

public class AdReward : AdEventBase
{
    public static AdReward Instance;

    /// <summary>
    /// Only gates the colored debug log lines; nothing in this class sets it to true.
    /// </summary>
    private bool isDebug;

    [SerializeField]
    private AdLauncher adLauncher;

    /// <summary>
    /// Set by RewardStart and cleared in Update when the ad is shown. A load that finishes without
    /// it leaves adLoaded true, so the next RewardStart shows the ad on the following frame.
    /// </summary>
    private bool showStart;

    private bool adLoaded;

    private bool adFailed;

    private bool adClosed;

    private bool adRewarded;

    private System.Action adRewardAction;

    private System.Action adStartAction;

    private System.Action adCloseAction;

    private bool loadStarted;

    private float loadEndTimer = 15f;

    public AdReward()
    {
    }

    private void Start()
    {
        AdReward.Instance = this;
        StartCoroutine(this.FirstLoad());
    }

    private void Update()
    {
        if (ServerSave.IsUseIronSourceReward)
        {
            // On the IronSource path, readiness comes from polling HasVideo rather than from the
            // adLoaded flag.
            if (this.showStart && IronSourceManager.Instance.HasVideo)
            {
                this.adLoaded = false;
                this.showStart = false;
                this.Show();
                if (this.isDebug)
                {
                    UnityEngine.Debug.Log("<color=yellow>ロード完了</color>");
                }
            }
        }
        else if (this.adLoaded && this.showStart)
        {
            this.adLoaded = false;
            this.showStart = false;
            this.Show();
            if (this.isDebug)
            {
                UnityEngine.Debug.Log("<color=yellow>ロード完了</color>");
            }
        }
        if (this.adFailed)
        {
            this.adFailed = false;
            MainManager.Instance.loadingObject.gameObject.SetActive(false);
            OldMainManager.SetBackLock = false;
            if (this.isDebug)
            {
                UnityEngine.Debug.Log("<color=red>ロード失敗</color>");
            }
        }
        // If a close and a reward arrive in the same frame, the close callback runs before the
        // reward callback because this block comes first.
        if (this.adClosed)
        {
            this.adClosed = false;
            MainManager.Instance.loadingObject.gameObject.SetActive(false);
            OldMainManager.SetBackLock = false;
            if (ServerSave.IsUseIronSourceReward)
            {
                IronSourceManager.Instance.useVideo = true;
            }
            else
            {
                // A fresh load starts right after each close, so the next RewardStart can show
                // without waiting.
                this.adLauncher.LoadAd(new IAdEvent[0]);
            }
            this.CloseActionCheck();
            if (this.isDebug)
            {
                UnityEngine.Debug.Log("<color=red>広告閉じた</color>");
            }
        }
        if (this.adRewarded)
        {
            this.adRewarded = false;
            this.RewardActionCheck();
            MainManager.Instance.loadingObject.gameObject.SetActive(false);
            OldMainManager.SetBackLock = false;
            if (this.isDebug)
            {
                UnityEngine.Debug.Log("<color=green>終了</color>");
            }
        }
        if (this.loadStarted)
        {
            // Uses unscaled time, so the timeout still counts down while timeScale is 0.
            this.loadEndTimer -= Time.unscaledDeltaTime;
            if (this.loadEndTimer < 0f)
            {
                MainManager.Instance.loadingObject.gameObject.SetActive(false);
                OldMainManager.SetBackLock = false;
                this.loadStarted = false;
                if (this.isDebug)
                {
                    UnityEngine.Debug.Log("<color=green>終了</color>");
                }
            }
        }
    }

    /// <summary>
    /// Preloads one ad a second after Start for the AdLauncher path; the IronSource path does
    /// nothing here.
    /// </summary>
    private IEnumerator FirstLoad()
    {
        yield return new WaitForSeconds(1f);
        if (ServerSave.IsUseIronSourceReward)
        {
        }
        else
        {
            this.adLauncher.LoadAd(new IAdEvent[0]);
        }
    }

    public void RewardStart(System.Action rewardAction, System.Action startAction = null, System.Action closeAction = null)
    {
        this.showStart = true;
        this.adRewardAction = rewardAction;
        this.adCloseAction = closeAction;
        this.adStartAction = startAction;
        // Every call re-registers the reward delegate and replaces any earlier one. The delegate
        // only raises adRewarded, so the reward is handled in Update.
        if (IronSourceManager.Instance != null)
        {
            IronSourceManager.Instance.rewardAction = delegate
            {
                this.adRewarded = true;
            };
        }
        this.Load();
    }

    private void Load()
    {
        this.loadStarted = true;
        this.loadEndTimer = 15f;
        MainManager.Instance.loadingObject.gameObject.SetActive(true);
        OldMainManager.SetBackLock = true;
        // A load is requested only when needed. For IronSource that is when no video is available
        // yet; for AdLauncher it is when the current view is neither loading nor loaded, so an ad
        // preloaded by FirstLoad or after a close is reused.
        if (ServerSave.IsUseIronSourceReward)
        {
            if (IronSourceManager.Instance != null && !IronSourceManager.Instance.HasVideo)
            {
                IronSourceManager.Instance.useVideo = true;
            }
        }
        else if (this.adLauncher.CurrenrtAdView.AdStatus != JALNEDOR.Ad.AdStatus.Loading && this.adLauncher.CurrenrtAdView.AdStatus != JALNEDOR.Ad.AdStatus.Loaded)
        {
            this.adLauncher.LoadAd(new IAdEvent[0]);
        }
        if (this.isDebug)
        {
            UnityEngine.Debug.Log("<color=blue>ロード開始</color>");
        }
    }

    /// <summary>
    /// Runs the start callback before asking the network to show, so the callback fires even when
    /// IronSourceManager is absent.
    /// </summary>
    private void Show()
    {
        this.StartActionCheck();
        if (ServerSave.IsUseIronSourceReward)
        {
            if (IronSourceManager.Instance != null)
            {
                IronSourceManager.Instance.ShowRewardedVideo();
            }
        }
        else
        {
            this.adLauncher.ShowAd(new IAdEvent[0]);
        }
    }

    /// <summary>
    /// Each of these checks runs its action at most once and then clears it, so a repeated flag
    /// does not repeat the callback.
    /// </summary>
    private void RewardActionCheck()
    {
        if (this.adRewardAction != null)
        {
            this.adRewardAction();
            this.adRewardAction = null;
        }
    }

    private void StartActionCheck()
    {
        if (this.adStartAction != null)
        {
            this.adStartAction();
            this.adStartAction = null;
        }
    }

    private void CloseActionCheck()
    {
        if (this.adCloseAction != null)
        {
            this.adCloseAction();
            this.adCloseAction = null;
        }
    }

    public override void OnAdLoaded(params object[] args)
    {
        this.adLoaded = true;
    }

    public override void OnAdFailedToLoad(params object[] args)
    {
        this.adFailed = true;
    }

    public override void OnAdOpening(params object[] args)
    {
    }

    public override void OnAdClosed(params object[] args)
    {
        this.adClosed = true;
    }

    public override void OnAdLeavingApplication(params object[] args)
    {
    }

    public override void OnAdRewarded(params object[] args)
    {
        this.adRewarded = true;
    }
}
