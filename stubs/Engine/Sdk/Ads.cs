// Stand-in for the CF.Ad / JALNEDOR.Ad ad library: an ad loads at once (or, only when a test says so, never, as with no ad to fill) and, when shown, opens, rewards and closes at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JALNEDOR.Ad;
using UnityEngine;

namespace JALNEDOR.Ad
{
    public enum AdStatus
    {
        None,
        Loading,
        Loaded
    }
}

namespace CF.Ad
{
    public interface IAdEvent
    {
        void OnAdLoaded(params object[] args);
        void OnAdFailedToLoad(params object[] args);
        void OnAdOpening(params object[] args);
        void OnAdClosed(params object[] args);
        void OnAdLeavingApplication(params object[] args);
        void OnAdRewarded(params object[] args);
    }

    public abstract class AdEventBase : MonoBehaviour, IAdEvent
    {
        public abstract void OnAdLoaded(params object[] args);
        public abstract void OnAdFailedToLoad(params object[] args);
        public abstract void OnAdOpening(params object[] args);
        public abstract void OnAdClosed(params object[] args);
        public abstract void OnAdLeavingApplication(params object[] args);
        public abstract void OnAdRewarded(params object[] args);
    }

    public class AdInformation
    {
    }

    public class AdView
    {
        public AdStatus AdStatus { get; internal set; }
    }

    public static class AdManager
    {
        public static AdStatus AdStatus { get; private set; }

        public static event Action<AdInformation> OnLoaded;

        public static void Initialize()
        {
            AdStatus = AdStatus.Loaded;
            OnLoaded?.Invoke(new AdInformation());
        }
    }

    /// <summary>
    /// Tells the given events and every active AdEventBase whose fields hold this launcher.
    /// </summary>
    public class AdLauncher : MonoBehaviour
    {
        public AdView CurrenrtAdView { get; } = new AdView();

        /// <summary>Set only by a test: no ad is available, so a load stays loading.</summary>
        public static bool NoFill;

        public void LoadAd(IAdEvent[] events)
        {
            CurrenrtAdView.AdStatus = NoFill ? AdStatus.Loading : AdStatus.Loaded;
            if (NoFill) return;
            foreach (IAdEvent adEvent in Listeners(events))
            {
                adEvent.OnAdLoaded();
            }
        }

        public void ShowAd(IAdEvent[] events)
        {
            CurrenrtAdView.AdStatus = AdStatus.None;
            Debug.Log("Ad shown and closed: " + name);
            foreach (IAdEvent adEvent in Listeners(events))
            {
                adEvent.OnAdOpening();
                adEvent.OnAdRewarded();
                adEvent.OnAdClosed();
            }
        }

        public void HideAd()
        {
        }

        private List<IAdEvent> Listeners(IAdEvent[] events)
        {
            return events.Concat(FindObjectsOfType<AdEventBase>().Where(Holds)).ToList();
        }

        private bool Holds(AdEventBase adEvent)
        {
            return adEvent.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Any(field => ReferenceEquals(field.GetValue(adEvent), this));
        }
    }
}
