// Stand-in for the ad mediation SDK the scripts use (namespaces TaurusXAdSdk.Api and
// TaurusXAdSdk.MiniJSON): rewarded video, interstitial, banner, splash and native (mix view) ads.
// LoadAd loads at once and raises OnAdLoaded, after which IsReady is true. Show, for a ready ad,
// raises its events synchronously as a user who watched the whole ad would see them: shown, video
// started, video completed, rewarded, then closed (each kind raises those it has); the ad is then no
// longer ready until it is loaded again. No ad fails to load, is clicked or is skipped. An exception
// in a handler is written to standard error and the other events still follow.
using System;
using UnityEngine;

#pragma warning disable CS0067 // events the stand-in never raises (failed load, click, skip, failed reward)

namespace TaurusXAdSdk.Api
{
    public enum Network { StandIn, Mobrain, AppLovin_Max, TopOn }
    public enum BannerAdPosition { Bottom }
    public enum AdPosition { Bottom }
    public enum SplashOrientation { Portrait }

    /// <summary>The network's own line item inside a mediation network's one.</summary>
    public class SecondaryLineItem { readonly float ecpm; internal SecondaryLineItem(float ecpm) => this.ecpm = ecpm; public float GetEcpm() => ecpm; }

    /// <summary>Who filled the ad and at what price.</summary>
    public interface ILineItem
    {
        Network GetNetwork();
        string GetNetworkAdUnitId();
        float GetEcpm();
        SecondaryLineItem GetSecondaryLineItem();
    }

    /// <summary>Every stand-in ad is filled by the stand-in network at an eCPM of 30.</summary>
    class StandInLineItem : ILineItem
    {
        readonly string unit;
        internal StandInLineItem(string adUnitId) => unit = "standin-" + adUnitId;
        public Network GetNetwork() => Network.StandIn;
        public string GetNetworkAdUnitId() => unit;
        public float GetEcpm() => 30f;
        public SecondaryLineItem GetSecondaryLineItem() => new SecondaryLineItem(GetEcpm());
        public override string ToString() => $"LineItem(network {GetNetwork()}, unit {unit}, ecpm {GetEcpm()})";
    }

    public class RewardItem { public string GetRewardType() => "reward"; public int GetAmount() => 1; }

    public class AdEventArgs : EventArgs { public ILineItem LineItem { get; internal set; } }
    public class AdFailedToLoadEventArgs : EventArgs { public string AdError { get; internal set; } }
    public class RewardedEventArgs : AdEventArgs { public RewardItem RewardItem { get; internal set; } }

    public abstract class Ad
    {
        readonly string adUnitId;
        bool ready;
        public event EventHandler<AdEventArgs> OnAdLoaded, OnAdShown, OnAdClicked, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        internal Ad(string adUnitId) => this.adUnitId = adUnitId;

        internal AdEventArgs Args => new AdEventArgs { LineItem = new StandInLineItem(adUnitId) };

        public void LoadAd()
        {
            ready = true;
            Raise(OnAdLoaded, Args);
        }

        public bool IsReady() => ready;

        internal void ShowAd()
        {
            if (!ready) { Console.Error.WriteLine($"[ad] {GetType().Name} '{adUnitId}' shown before it was loaded: nothing shown"); return; }
            ready = false;
            Raise(OnAdShown, Args);
            Watched();
            Raise(OnAdClosed, Args);
        }

        /// <summary>The events between shown and closed.</summary>
        internal virtual void Watched() { }

        internal void Raise<T>(EventHandler<T> handlers, T args)
        {
            if (handlers == null) return;
            foreach (EventHandler<T> h in handlers.GetInvocationList()) Engine.Guard(() => h(this, args));
        }
    }

    public class RewardedVideoAd : Ad
    {
        public event EventHandler<AdEventArgs> OnVideoStarted, OnVideoCompleted, OnRewardFailed;
        public event EventHandler<RewardedEventArgs> OnRewarded;
        public RewardedVideoAd(string adUnitId) : base(adUnitId) { }
        public void Show() => ShowAd();
        internal override void Watched()
        {
            Raise(OnVideoStarted, Args);
            Raise(OnVideoCompleted, Args);
            Raise(OnRewarded, new RewardedEventArgs { LineItem = Args.LineItem, RewardItem = new RewardItem() });
        }
    }

    public class InterstitialAd : Ad
    {
        public event EventHandler<AdEventArgs> OnVideoStarted, OnVideoCompleted;
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
        public void Show() => ShowAd();
        internal override void Watched()
        {
            Raise(OnVideoStarted, Args);
            Raise(OnVideoCompleted, Args);
        }
    }

    public class BannerAd : Ad
    {
        public BannerAd(string adUnitId) : base(adUnitId) { }
        public void SetPosition(BannerAdPosition position) { }
        public void Show() => ShowAd();
    }

    public class SplashAd : Ad
    {
        public event EventHandler<AdEventArgs> OnAdSkipped;
        public SplashAd(string adUnitId) : base(adUnitId) { }
        public void Show(SplashOrientation orientation) => ShowAd();
    }

    /// <summary>The Android layout file a native ad is drawn with.</summary>
    public class NativeAdLayout { public NativeAdLayout(string layoutName) { } }

    public class MixViewAd : Ad
    {
        public MixViewAd(string adUnitId) : base(adUnitId) { }
        public void SetNativeAdLayout(NativeAdLayout layout) { }
        public void SetAndroidWidth(float width) { }
        public void SetAndroidHeight(float height) { }
        public void SetPosition(AdPosition position) { }
        public void Show() => ShowAd();
    }
}

namespace TaurusXAdSdk.MiniJSON
{
    /// <summary>Holds the namespace, which the scripts import but take nothing from.</summary>
    internal static class NamespaceHolder { }
}
