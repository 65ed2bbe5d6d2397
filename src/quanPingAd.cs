/*
 * Keeps one interstitial ad loaded. Start creates and loads it, ShowQuanPingAD shows it when ready
 * or else creates or reloads it, and closing it starts the next load. Apart from that reload,
 * every callback only logs, so the rest of the game gets no event from this ad.
 */
using UnityEngine;
using TaurusXAdSdk.Api;

public class quanPingAd : MonoBehaviour {
    private InterstitialAd interstitialAd;
    void Start () {
        RequestInterstitial ();
    }

    void RequestInterstitial () {

        string adUnitId = "INTERSTITIAL_AD_UNIT_ID";

        // Handlers are attached to the instance made here. Calling this again replaces the field
        // with a new, separately subscribed ad.
        interstitialAd = new InterstitialAd (adUnitId);

        interstitialAd.OnAdLoaded += HandleOnAdLoaded;
        interstitialAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitialAd.OnAdShown += HandleOnAdShown;
        interstitialAd.OnAdClicked += HandleOnAdClicked;
        interstitialAd.OnVideoStarted += HandleOnVideoStarted;
        interstitialAd.OnVideoCompleted += HandleOnVideoCompleted;
        interstitialAd.OnAdClosed += HandleOnAdClosed;
        interstitialAd.LoadAd ();
    }

    /// <summary>
    /// A call that finds the ad not ready shows nothing and only starts a load. The caller must
    /// call again after HandleOnAdLoaded to show it.
    /// </summary>
    public void ShowQuanPingAD () {
        if (interstitialAd != null && interstitialAd.IsReady ()) {
            interstitialAd.Show ();
        } else if (interstitialAd == null) {
            Debug.Log ("mmmmmm全屏未创建");
            RequestInterstitial ();
        } else if (interstitialAd.IsReady ()) {
            interstitialAd.Show ();
        } else {
            Debug.Log ("mmmmmm全屏未REady");
            interstitialAd.LoadAd ();
        }
    }

    public void HandleOnAdLoaded (object sender, AdEventArgs args) {
        print ("mmmmmm全屏HandleOnAdLoaded event received: "
            + args.LineItem);
    }

    public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
        print ("mmmmmm全屏HandleOnAdFailedToLoad event received with error: "
            + args.AdError);

    }

    public void HandleOnAdShown (object sender, AdEventArgs args) {
        print ("mmmmmm全屏HandleOnAdShown event received: "
            + args.LineItem);

    }

    public void HandleOnAdClicked (object sender, AdEventArgs args) {
        print ("mmmmmm全屏HandleOnAdClicked event received: "
            + args.LineItem);
    }

    public void HandleOnVideoStarted (object sender, AdEventArgs args) {
        print ("mmmmmm全屏HandleOnVideoStarted event received: "
            + args.LineItem);
    }

    public void HandleOnVideoCompleted (object sender, AdEventArgs args) {
        print ("mmmmmm全屏HandleOnVideoCompleted event received: "
            + args.LineItem);
    }

    public void HandleOnAdClosed (object sender, AdEventArgs args) {
        print ("mmmmmm全屏HandleOnAdClosed event received: "
            + args.LineItem);
        // Preloads the next interstitial as soon as one closes, so the next ShowQuanPingAD can
        // show without a fresh load.
        interstitialAd.LoadAd ();
    }
}
