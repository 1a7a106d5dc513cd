/*
 * Sets up two ad SDKs when the object wakes, and keeps one AdMob interstitial loading so mostraAds
 * can show it. Awake stores the first instance in the static field, starts InLoco Media, builds
 * one empty AdRequest and loads the interstitial with it. The failure and close handlers reuse
 * that same request to load again. mostraAds shows the ad only when a load has finished, and
 * otherwise starts another load.
 */
using UnityEngine;
using UnityEngine.UI;
using InLocoMedia.Api;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
    /// <summary>
    /// The first Ads to wake is stored here. Later instances leave it unchanged but still run the
    /// rest of Awake.
    /// </summary>
    public static Ads instance;

    private string appId = "YOUR_INLOCO_APP_ID";
    private string[] developmentDevices = new string[1] { "Your-Device-ID" };
    private bool logsEnabled = true;

    private bool mostrarRevmob;

    InterstitialAd MeuInterstitial;
    private AdRequest interstitialRequest;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        InLocoMediaUnityScript.initInLocoMedia(appId, developmentDevices, logsEnabled);
        
        MeuInterstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        // Create an empty ad request.
        interstitialRequest = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        MeuInterstitial.LoadAd(interstitialRequest);
        MeuInterstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        MeuInterstitial.OnAdClosed += HandleOnAdClosed;

    }

    /// <summary>
    /// Loads again with the shared request so that a later mostraAds call can find an ad ready.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MeuInterstitial.LoadAd(interstitialRequest);
       
    }

    /// <summary>
    /// An interstitial is shown once, so closing it starts loading the next one.
    /// </summary>
    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log("fechou admob");
        MeuInterstitial.LoadAd(interstitialRequest);
        
    }

    /// <summary>
    /// If no ad is loaded, nothing is shown on this call; it only starts a load for a later call.
    /// </summary>
    public void mostraAds()
    {
        if (MeuInterstitial.IsLoaded())
        {
            MeuInterstitial.Show();
        }
        else
        {
            MeuInterstitial.LoadAd(interstitialRequest);
        }
    }
}
