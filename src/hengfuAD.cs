/*
 * Manages one bottom banner ad: Start creates it with logging event handlers and loads it, and
 * SHowHenFu shows it when ready or else creates or reloads it. Unlike the interstitial, closing
 * the banner only logs and does not load another.
 */
using UnityEngine;
using TaurusXAdSdk.Api;
using UnityEngine.UI;

public class hengfuAD : MonoBehaviour {
    //横幅
    private BannerAd bannerAd = null;
    // Use this for initialization
    void Start () {
        RequestBanner();
    }


    public void SHowHenFu()
    {
        
        // Nothing waits for loading, so an unready banner is not shown on this call; another call
        // is needed after the load finishes.
        if (bannerAd != null && bannerAd.IsReady())
        {
            bannerAd.Show();
        }
        else
        {
            if (bannerAd == null)
            {
                // bannerAd is only set by RequestBanner, so null means Start has not run yet.
                RequestBanner();
            }
            else
            {
                if (bannerAd.IsReady())
                {
                    bannerAd.Show();
                }
                else
                {
                    Debug.Log("mmmmmm横幅未REady");
                    bannerAd.LoadAd();
                }
            }
        }
    }

    private void RequestBanner()
    {
        string sceneId1 = "";
        bannerAd = new BannerAd(sceneId1);
        // Position is set on each new banner before it loads.
        bannerAd.SetPosition(BannerAdPosition.Bottom);
        //Listen to the events BannerView raises.

        bannerAd.OnAdLoaded += HandleOnAdLoaded;
        bannerAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerAd.OnAdShown += HandleOnAdShown;
        bannerAd.OnAdClicked += HandleOnAdClicked;
        bannerAd.OnAdClosed += HandleOnAdClosed;
        // Load a banner ad.
        bannerAd.LoadAd();
    }
    #region 横幅
    /// <summary>
    /// 窗口广告加载完成
    /// </summary>
    public void HandleOnAdLoaded(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm横幅HandleOnAdLoaded event received: "
            + args.LineItem);
    }
    /// <summary>
    /// 窗口广告加载失败
    /// </summary>
    public void HandleOnAdFailedToLoad(
        object sender, AdFailedToLoadEventArgs args)
    {
        // Failures are only logged; a retry happens on the next SHowHenFu call.
        MonoBehaviour.print(
            "mmmmmm横幅HandleOnAdFailedToLoad event received with error: "
            + args.AdError);
    }
    /// <summary>
    /// 窗口广告已经展示
    /// </summary>
    public void HandleOnAdShown(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm横幅HandleOnAdShown event received: "
            + args.LineItem);
    }
    /// <summary>
    /// 窗口广告已经点击
    /// </summary>
    public void HandleOnAdClicked(object sender, AdEventArgs args)
    {
        MonoBehaviour.print(
            "mmmmmm横幅HandleOnAdClicked event received: "
            + args.LineItem);
    }

    /// <summary>
    /// 窗口广告已经被关闭 
    /// </summary>
    public void HandleOnAdClosed(object sender, AdEventArgs args)
    {
        // Closing does not reload, so the next SHowHenFu call starts the new load.
        MonoBehaviour.print(
            "mmmmmm横幅HandleOnAdClosed event received: "
            + args.LineItem);
    }
    #endregion
}
