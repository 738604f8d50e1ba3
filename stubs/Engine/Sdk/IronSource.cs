// Stand-in for the game's IronSourceManager over the ironSource ads SDK: an ad loads at once and, when shown, closes at once; a rewarded one reports its reward.
using System;
using UnityEngine;

public class IronSourceManager
{
    public static IronSourceManager Instance { get; } = new IronSourceManager();

    public bool useVideo;

    public Action rewardAction;

    public bool HasInterstitial { get; private set; }

    public bool HasVideo => useVideo;

    public void LoadInterstitial()
    {
        HasInterstitial = true;
    }

    public void ShowInterstitial(Action closedAction)
    {
        HasInterstitial = false;
        Debug.Log("ironSource interstitial shown and closed");
        closedAction?.Invoke();
    }

    public void ShowRewardedVideo()
    {
        useVideo = false;
        Debug.Log("ironSource rewarded video shown and rewarded");
        rewardAction?.Invoke();
    }
}
