/*
 * Shows a banner ad through the serialized AdLauncher once the global AdManager reports that it is
 * loaded, and hides it in the offline battle scenes. The load request made in Start leads to
 * OnAdLoaded, which shows the banner once and sets showing; OnAdClosed clears the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CF.Ad;

public class AdBanner : AdEventBase
{
    [SerializeField]
    private AdLauncher adLauncher;

    private bool showing;

    public AdBanner()
    {
    }

    private void Start()
    {
        // If the manager is already loaded, the banner loads now; otherwise it waits for the
        // OnLoaded event, and this class never removes that handler.
        if (AdManager.AdStatus == JALNEDOR.Ad.AdStatus.Loaded)
        {
            this.adLauncher.LoadAd(new IAdEvent[0]);
        }
        else
        {
            AdManager.OnLoaded += (AdInformation adInformation) => this.adLauncher.LoadAd(new IAdEvent[0]);
        }
    }

    private void Update()
    {
        if (this.showing)
        {
            // Close does not reset showing, so while one of these scenes is active the banner is
            // hidden again on every frame.
            string sceneName = SceneManager.GetActiveScene().name;
            if (sceneName == SceneName.OffLineBattle.ToString() || sceneName == SceneName.OffLineBattleSetting.ToString())
            {
                this.Close();
            }
        }
    }

    public void Show()
    {
        this.adLauncher.ShowAd(new IAdEvent[0]);
    }

    public void Close()
    {
        this.adLauncher.HideAd();
    }

    public override void OnAdLoaded(params object[] args)
    {
        if (this.showing)
        {
            return;
        }
        this.showing = true;
        this.adLauncher.ShowAd(new IAdEvent[0]);
    }

    public override void OnAdFailedToLoad(params object[] args)
    {
    }

    public override void OnAdOpening(params object[] args)
    {
    }

    public override void OnAdClosed(params object[] args)
    {
        this.showing = false;
    }

    public override void OnAdLeavingApplication(params object[] args)
    {
    }

    public override void OnAdRewarded(params object[] args)
    {
    }
}
