/*
 * Creates one native ad at Start and loads it. The ad is laid out from a named layout file at a
 * fixed size and placed at the bottom of the screen. ShowMixViewAd shows it when ready or else
 * starts a new load, and every callback only logs.
 */
using UnityEngine;
using TaurusXAdSdk.Api;

public class yuanshengXinXiLiuAD : MonoBehaviour {
    private MixViewAd mixViewAd;
    void Start () {
        RequestMixViewAd ();
    }

    /// <summary>
    /// There is no null check here. Calling this before Start has created mixViewAd throws a
    /// NullReferenceException.
    /// </summary>
    public void ShowMixViewAd () {
        if (mixViewAd.IsReady ()) {
            mixViewAd.Show ();
        } else {
            Debug.Log ("mmmmmm信息流未REady");
            mixViewAd.LoadAd ();
        }
    }

    void RequestMixViewAd () {

        string adUnitId = "NATIVE_AD_UNIT_ID";

        mixViewAd = new MixViewAd (adUnitId);
        //设置信息流素材对应的布局文件
        NativeAdLayout nativeAdLayout = new NativeAdLayout ("taurusx_ads_nativead_large_1.xml");
        // Layout, size and position are all applied before the first LoadAd call.
        mixViewAd.SetNativeAdLayout (nativeAdLayout);
        mixViewAd.SetAndroidWidth (360f);
        mixViewAd.SetAndroidHeight (300f);
        mixViewAd.SetPosition (AdPosition.Bottom);
        mixViewAd.OnAdLoaded += HandleOnAdLoaded;
        mixViewAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        mixViewAd.OnAdShown += HandleOnAdShown;
        mixViewAd.OnAdClicked += HandleOnAdClicked;
        mixViewAd.OnAdClosed += HandleOnAdClosed;

        mixViewAd.LoadAd ();
    }

    public void HandleOnAdLoaded (object sender, AdEventArgs args) {
        print ("mmmmmm信息流HandleOnAdLoaded event received: "
            + args.LineItem);
    }

    public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
        print ("mmmmmm信息流HandleOnAdFailedToLoad event received with error: "
            + args.AdError);

    }

    public void HandleOnAdShown (object sender, AdEventArgs args) {
        print ("mmmmmm信息流HandleOnAdShown event received: "
            + args.LineItem);

    }

    public void HandleOnAdClicked (object sender, AdEventArgs args) {
        print ("mmmmmm信息流HandleOnAdClicked event received: "
            + args.LineItem);
    }

    /// <summary>
    /// Only logs. No reload starts after a close, so a new load happens only through ShowMixViewAd.
    /// </summary>
    public void HandleOnAdClosed (object sender, AdEventArgs args) {
        print ("mmmmmm信息流HandleOnAdClosed event received: "
            + args.LineItem);

    }
}
