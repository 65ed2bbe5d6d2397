/*
 * Creates and preloads one splash ad at Start. AppStart shows it in portrait when it is ready;
 * otherwise it creates the ad or reloads it. Every callback only logs, so the game gets no event
 * from this ad.
 */
using UnityEngine;
using TaurusXAdSdk.Api;

public class kaipingAD : MonoBehaviour {
    private SplashAd splashAd;
    void Start () {
        RequestSplashAd ();
    }

    void RequestSplashAd () {
        string adUnitId = "SPLASH_AD_UNIT_ID";

        splashAd = new SplashAd (adUnitId);
        splashAd.OnAdLoaded += HandleOnAdLoaded;
        splashAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        splashAd.OnAdShown += HandleOnAdShown;
        splashAd.OnAdClicked += HandleOnAdClicked;
        splashAd.OnAdSkipped += HandleOnAdSkipped;
        splashAd.OnAdClosed += HandleOnAdClosed;

        splashAd.LoadAd ();
    }

    /// <summary>
    /// When the ad is not ready, nothing is shown on this call. The load started here only lets a
    /// later AppStart succeed.
    /// </summary>
    public void AppStart () {
        if (splashAd != null && splashAd.IsReady ()) {
            splashAd.Show (SplashOrientation.Portrait);
        } else if (splashAd == null) {
            Debug.Log ("mmmmmm开屏未创建");
            RequestSplashAd ();
        } else if (splashAd.IsReady ()) {
            splashAd.Show (SplashOrientation.Portrait);
        } else {
            Debug.Log ("mmmmmm开屏未REady");
            splashAd.LoadAd ();
        }
    }

    public void HandleOnAdLoaded (object sender, AdEventArgs args) {
        print ("mmmmmm开屏HandleOnAdLoaded event received: "
            + args.LineItem);
    }

    public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
        print ("mmmmmm开屏HandleOnAdFailedToLoad event received with error: "
            + args.AdError);

    }

    public void HandleOnAdShown (object sender, AdEventArgs args) {
        print ("mmmmmm开屏HandleOnAdShown event received: "
            + args.LineItem);

    }

    public void HandleOnAdClicked (object sender, AdEventArgs args) {
        print ("mmmmmm开屏HandleOnAdClicked event received: "
            + args.LineItem);

    }

    public void HandleOnAdSkipped (object sender, AdEventArgs args) {
        print ("mmmmmm开屏HandleOnAdSkipped event received: "
            + args.LineItem);
    }

    /// <summary>
    /// Only logs. No reload starts after a close, so any further splash load comes from AppStart.
    /// </summary>
    public void HandleOnAdClosed (object sender, AdEventArgs args) {
        print ("mmmmmm开屏HandleOnAdClosed event received: "
            + args.LineItem);
    }
}
