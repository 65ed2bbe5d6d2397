/*
 * Manages one rewarded video ad. Start creates and loads it, UserChoseToWatchAd shows it or starts
 * a reload, and the SDK callbacks pass results back to the game. A shown ad records its eCPM, a
 * reward records the paying network and its unit id, and outcomes reach the game as MEventControl
 * broadcasts. After a reward or a close, a new ad is loaded so the next request can be served.
 */
using UnityEngine;
using TaurusXAdSdk.Api;

public class jiLiAd : MonoBehaviour {

    private RewardedVideoAd rewardedVideoAd;

    void Start () {
        RequestRewardedVideo ();
    }

    private void RequestRewardedVideo () {
        string adUnitId = "REWARDED_AD_UNIT_ID";
        MADManager ._instance.SelfAdUid = "REWARDED_AD_UNIT_ID";

        rewardedVideoAd = new RewardedVideoAd (adUnitId);
        rewardedVideoAd.OnAdLoaded += HandleOnAdLoaded;
        rewardedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardedVideoAd.OnAdShown += HandleOnAdShown;
        rewardedVideoAd.OnAdClicked += HandleOnAdClicked;
        rewardedVideoAd.OnAdClosed += HandleOnAdClosed;
        rewardedVideoAd.OnVideoStarted += HandleOnVideoStarted;
        rewardedVideoAd.OnVideoCompleted += HandleOnVideoCompleted;
        rewardedVideoAd.OnRewarded += HandleOnRewarded;
        rewardedVideoAd.OnRewardFailed += HandleOnRewardFailed;

        rewardedVideoAd.LoadAd ();

    }

    /// <summary>
    /// If the ad is ready it is shown. If it was never created, it is created and loaded but not
    /// shown, so the caller must try again. Otherwise a fresh load starts and nothing is shown on
    /// this call.
    /// </summary>
    public void UserChoseToWatchAd () {
        if (rewardedVideoAd != null && rewardedVideoAd.IsReady ()) {
            rewardedVideoAd.Show ();
        } else if (rewardedVideoAd == null) {
            Debug.Log ("mmmmmm激励视频未创建");
            RequestRewardedVideo ();
        } else if (rewardedVideoAd.IsReady ()) {
            rewardedVideoAd.Show ();
        } else {
            Debug.Log ("mmmmmm激励视频未REady");
            rewardedVideoAd.LoadAd ();
        }
    }


    public void HandleOnAdLoaded (object sender, AdEventArgs args) {
        print ("mmmmmm激励视频HandleOnAdLoaded event received: "
            + args.LineItem);
    }

    public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
        print ("mmmmmm激励视频HandleOnAdFailedToLoad event received with error: "
            + args.AdError);

    }

    public void HandleOnAdShown (object sender, AdEventArgs args) {
        print ("mmmmmm激励视频HandleOnAdShown event received: "
            + args.LineItem);
        // Stays 0 when a mediating network gives no secondary line item, so Ecpm is then stored as
        // "0".
        float needPrice = 0f;
        // For these three networks the eCPM is read from the secondary line item instead of the
        // top-level one.
        if (args.LineItem.GetNetwork () == Network.Mobrain || args.LineItem.GetNetwork () == Network.AppLovin_Max || args.LineItem.GetNetwork () == Network.TopOn) {
            SecondaryLineItem secondaryLineItem = args.LineItem.GetSecondaryLineItem ();
            if (secondaryLineItem != null) {
                needPrice = secondaryLineItem.GetEcpm ();
            }
        } else {
            needPrice = args.LineItem.GetEcpm ();
        }
        MPlayerDataManager.GetInstance ().Ecpm = needPrice.ToString ();


    }

    public void HandleOnAdClicked (object sender, AdEventArgs args) {
        print ("mmmmmm激励视频HandleOnAdClicked event received: "
            + args.LineItem);
    }

    public void HandleOnAdClosed (object sender, AdEventArgs args) {
        print ("mmmmmm激励视频HandleOnAdClosed event received: "
            + args.LineItem);
        // Loads the next ad at once, so a later UserChoseToWatchAd can find it ready. The loading
        // indicator is then hidden and MADDjs is broadcast.
        rewardedVideoAd.LoadAd ();

        MEventControl.MLoadingIsShow.BroadCastEvent (false);
        MEventControl.MADDjs.BroadCastEvent ();
    }

    public void HandleOnVideoStarted (object sender, AdEventArgs args) {
        // Hides the loading indicator as soon as playback begins.
        MEventControl.MLoadingIsShow.BroadCastEvent (false);

        print ("mmmmmm激励视频HandleOnVideoStarted event received: "
            + args.LineItem);

    }

    public void HandleOnVideoCompleted (object sender, AdEventArgs args) {
        print ("mmmmmm激励视频HandleOnVideoCompleted event received: "
            + args.LineItem);

    }

    public void HandleOnRewarded (object sender, RewardedEventArgs args) {
        string type = args.RewardItem.GetRewardType ();
        int amount = args.RewardItem.GetAmount ();
        print ("mmmmmm激励视频HandleOnRewarded event received for: " + type + ", " + amount.ToString () + "; " + args.LineItem);

        // The network and its own unit id are stored before MVideoFinsh is broadcast, so listeners
        // of that event can read them from MPlayerDataManager.
        string adPlatform = args.LineItem.GetNetwork ().ToString ();
        string adPlatform_ID = args.LineItem.GetNetworkAdUnitId ();
        MPlayerDataManager.GetInstance ().adPlatform = adPlatform;
        MPlayerDataManager.GetInstance ().adPlatform_ID = adPlatform_ID;
        MEventControl.MVideoFinsh.BroadCastEvent ();
        rewardedVideoAd.LoadAd ();
    }

    public void HandleOnRewardFailed (object sender, AdEventArgs args) {
        // A failed reward broadcasts MADInitDefaulOVer instead of MVideoFinsh, and no new load is
        // started here.
        MEventControl.MADInitDefaulOVer.BroadCastEvent ();
        print ("mmmmmm激励视频HandleOnRewardFailed event received: "
            + args.LineItem);
    }
}
