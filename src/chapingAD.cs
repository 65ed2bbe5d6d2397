/*
 * Manages one interstitial ad from the ad SDK: Start creates it, hooks every event to a logging
 * handler and starts loading. ShowChaPingAD shows it when ready, otherwise creates or reloads it
 * so a later call can show it, and closing a shown ad immediately loads the next one.
 */
using UnityEngine;
using TaurusXAdSdk.MiniJSON;
using TaurusXAdSdk.Api;

public class chapingAD : MonoBehaviour {
    //插屏
    TaurusXAdSdk.Api.InterstitialAd interstitialAd;
    // Use this for initialization
    void Start() {
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        string sceneId1 = "YOUR_INTERSTITIAL_SCENE_ID";
        // Each call builds a new ad object and attaches all seven handlers to it before loading.
        this.interstitialAd = new InterstitialAd(sceneId1);
        this.interstitialAd.OnAdLoaded += HandleOnAdLoaded;
        this.interstitialAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        this.interstitialAd.OnAdShown += HandleOnAdShown;
        this.interstitialAd.OnAdClicked += HandleOnAdClicked;
        this.interstitialAd.OnVideoStarted += HandleOnVideoStarted;
        this.interstitialAd.OnVideoCompleted += HandleOnVideoCompleted;
        this.interstitialAd.OnAdClosed += HandleOnAdClosed;

        // Load an ad.
        this.interstitialAd.LoadAd();
    }

    public void ShowChaPingAD()
    {
        // A ready ad shows at once; nothing waits for loading, so a call that finds no ready ad
        // shows nothing this time.
        if (this.interstitialAd != null && this.interstitialAd.IsReady())
        {
            this.interstitialAd.Show();
        }
        else {
            // interstitialAd is only set by RequestInterstitial, so null means Start has not run
            // yet.
            if (this.interstitialAd == null)
            {
                Debug.Log("mmmmmm插屏未创建");
                RequestInterstitial();
            }
            else
            {
                if (this.interstitialAd.IsReady())
                {
                    this.interstitialAd.Show();
                }
                else
                {
                    // A created but unready ad is asked to load again, e.g. after a failed load.
                    Debug.Log("mmmmmm插屏未REady");
                    this.interstitialAd.LoadAd();
                }
            }
        }




    }
    #region 插屏
    /// <summary>
    /// 插屏原生广告
    /// </summary>

    //Load事件响应处理
    public void HandleOnAdLoaded(object sender, AdEventArgs args)
    {
        // The handlers only print the event with its line item or error.
        MonoBehaviour.print(
            "mmmmmm插屏HandleOnAdLoaded event received: "
            + args.LineItem);
    }
    //LoadFailed事件响应处理
    public void HandleOnAdFailedToLoad(
        object sender, AdFailedToLoadEventArgs args)
    {
        // A failed load is only logged; the next ShowChaPingAD call triggers another load.
        MonoBehaviour.print(
            "mmmmmm插屏HandleOnAdFailedToLoad event received with error: "
            + args.AdError);
    }
    //Show事件响应处理
    public void HandleOnAdShown(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm插屏HandleOnAdShown event received: "
            + args.LineItem);
    }
    //Click事件响应处理
    public void HandleOnAdClicked(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm插屏HandleOnAdClicked event received: "
            + args.LineItem);
    }
    //OnVideoStarted事件响应处理
    public void HandleOnVideoStarted(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm插屏HandleOnVideoStarted event received: "
            + args.LineItem);
    }
    //OnVideoCompleted事件响应处理
    public void HandleOnVideoCompleted(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm插屏HandleOnVideoCompleted event received: "
            + args.LineItem);
    }
    public void HandleOnAdClosed(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm插屏HandleOnAdClosed event received: "
            + args.LineItem);

        // Reloading on close keeps an ad loading for the next ShowChaPingAD call.
        this.interstitialAd.LoadAd();
    }
    #endregion

}
