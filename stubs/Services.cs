// Stand-ins for the outside code that the scripts call and that no registry serves: Unity Analytics
// (a service), the InLoco Media and Google Mobile Ads SDKs (ad services) and Lean Localization's
// LeanLocalization (a third-party asset). None is rebuilt: they do plain work in memory and print it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Every event sent, in order, so that the host can read what was sent.</summary>
        public static readonly List<(string name, IDictionary<string, object> data)> sentEvents = new List<(string, IDictionary<string, object>)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            sentEvents.Add((customEventName, new Dictionary<string, object>(eventData)));
            Console.WriteLine($"Analytics: \"{customEventName}\" {{{string.Join(", ", eventData.Select(e => e.Key + ": " + e.Value))}}}");
        }
    }
}

namespace InLocoMedia.Api
{
    public static class InLocoMediaUnityScript
    {
        public static void initInLocoMedia(string appId, string[] developmentDevices, bool logsEnabled) =>
            Console.WriteLine($"InLoco Media: started for {appId}");
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class InterstitialAd
    {
        /// <summary>The host's say: this many of the next loads fail, as they would with no ad to fill.</summary>
        public static int loadsToFail;

        readonly string adUnitId;
        bool loaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = loadsToFail <= 0;
            Console.WriteLine($"Interstitial {adUnitId}: " + (loaded ? "loaded" : "failed to load"));
            if (!loaded)
            {
                loadsToFail--;
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
            }
        }

        public bool IsLoaded() => loaded;

        /// <summary>Shows the ad, which the viewer then closes.</summary>
        public void Show()
        {
            Console.WriteLine($"Interstitial {adUnitId}: shown");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Lean.Localization
{
    public static class LeanLocalization
    {
        public static string CurrentLanguage { get; set; }
    }
}
