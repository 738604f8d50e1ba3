/*
 * Loads and shows full-screen interstitial ads, either through the serialized AdLauncher or
 * through IronSourceManager when ServerSave selects it. Start publishes the component as a static
 * instance and begins a load. Show then plays the ad after a one-second loading overlay and runs
 * an optional callback once the ad closes. Ad callbacks only raise flags, and Update acts on them
 * each frame, hiding the overlay and releasing the back lock. A ten-second unscaled timeout also
 * hides the overlay if no close arrives.
 */
using System.Collections;
using UnityEngine;
using CF.Ad;

public class AdInterstitial : AdEventBase
{
    public static AdInterstitial Instance;

    [SerializeField]
    private AdLauncher adLauncher;

    private bool adReady;

    private bool adLoaded;

    private bool adFailed;

    private bool adClosed;

    private System.Action adClosedAction;

    private bool loadStarted;

    /// <summary>
    /// Seconds left before the overlay is dropped. ShowRoutine resets it to 10, and Update counts
    /// it down while loadStarted is set.
    /// </summary>
    private float loadEndTimer = 10f;

    public AdInterstitial()
    {
    }

    private void Start()
    {
        AdInterstitial.Instance = this;
        this.Load();
    }

    private void Update()
    {
        if (this.adLoaded)
        {
            this.adLoaded = false;
        }
        if (this.adFailed)
        {
            this.adFailed = false;
        }
        if (this.adClosed)
        {
            this.adClosed = false;
            this.loadStarted = false;
            // The stored callback runs before the overlay is hidden; the timeout path below hides
            // the overlay without running it.
            this.EndActionCheck();
            MainManager.Instance.loadingObject.gameObject.SetActive(false);
            OldMainManager.SetBackLock = false;
        }
        if (this.loadStarted)
        {
            this.loadEndTimer -= Time.unscaledDeltaTime;
            if (this.loadEndTimer < 0f)
            {
                MainManager.Instance.loadingObject.gameObject.SetActive(false);
                OldMainManager.SetBackLock = false;
                this.loadStarted = false;
                UnityEngine.Debug.Log("<color=green>終了</color>");
            }
        }
    }

    public void Load()
    {
        if (ServerSave.IsUseIronSource)
        {
            // IronSource loads are gated by a random percentage roll, so some calls load nothing.
            if (this.IsIronSourceShow())
            {
                IronSourceManager.Instance.LoadInterstitial();
            }
        }
        else
        {
            this.adLauncher.LoadAd(new IAdEvent[0]);
        }
    }

    public void Show() => Show((System.Action)null);

    public void Show(System.Action closedAction = null)
    {
        // Restored to normal speed because ShowRoutine waits with WaitForSeconds, which uses
        // scaled time and would not finish at a time scale of 0.
        Time.timeScale = 1f;
        this.adClosedAction = closedAction;
        if (this.adReady || ServerSave.IsUseIronSource && IronSourceManager.Instance != null && IronSourceManager.Instance.HasInterstitial)
        {
            this.adReady = false;
            StartCoroutine(this.ShowRoutine());
        }
        else
        {
            // With no ad ready, the callback runs at once, so the caller continues without an ad.
            this.EndActionCheck();
        }
    }

    private IEnumerator ShowRoutine()
    {
        this.loadStarted = true;
        this.loadEndTimer = 10f;
        MainManager.Instance.loadingObject.gameObject.SetActive(true);
        OldMainManager.SetBackLock = true;
        yield return new WaitForSeconds(1f);
        if (ServerSave.IsUseIronSource)
        {
            IronSourceManager.Instance.ShowInterstitial(delegate
            {
                this.adClosed = true;
            });
        }
        else
        {
            this.adLauncher.ShowAd(new IAdEvent[0]);
        }
    }

    private void EndActionCheck()
    {
        if (this.adClosedAction != null)
        {
            this.adClosedAction();
            this.adClosedAction = null;
        }
    }

    public override void OnAdLoaded(params object[] args)
    {
        this.adReady = true;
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
    }

    private bool IsIronSourceShow()
    {
        int percent = 0;
        if (GameControllerBase.StageGame)
        {
            percent = ServerSave.IronSourceParcentStageParcent;
        }
        else
        {
            percent = ServerSave.IronSourceParcentWorldTourParcent;
        }
        // Random.Range with ints excludes the upper bound, giving 0 to 99. With percent 30, rolls
        // 0 to 29 pass, a 30 percent chance; 0 never passes, and 100 or more always does.
        int roll = Random.Range(0, 100);
        return percent > roll;
    }
}
