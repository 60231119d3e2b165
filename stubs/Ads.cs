// Stand-ins for the ad networks' plugins (not served here): each prints what it shows; an ad the code checks starts ready, its show uses it up and its load readies it again.
using System;

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();

    public void showInterstitial() => Console.WriteLine("Admob: interstitial shown");

    public static void BannerTR() => Console.WriteLine("Admob: banner shown top right");

    public static void Hidee() => Console.WriteLine("Admob: banner hidden");
}

public class InterstitialAdTest
{
    public static InterstitialAdTest instance = new InterstitialAdTest();

    public void ShowInterstitial() => Console.WriteLine("Facebook: interstitial shown");
}

public class AdViewTest
{
    public static AdViewTest instance = new AdViewTest();

    public void ShowBannerBottom() => Console.WriteLine("Facebook: banner shown bottom");

    public void Hidee() => Console.WriteLine("Facebook: banner hidden");
}

public static class UnityAdsHelper
{
    public static void ShowAd() => Console.WriteLine("UnityAds: ad shown");

    public static void ShowBannerAd() => Console.WriteLine("UnityAds: banner shown");

    public static void Hidee() => Console.WriteLine("UnityAds: banner hidden");
}

namespace ChartboostSDK
{
    public enum CBLocation
    {
        Default
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial shown at " + location);
    }
}

public static class AppLovin
{
    /// <summary>
    /// Starts ready, and a load readies it at once, unlike the AppLovin plugin, where an ad is
    /// ready only after its network load succeeds.
    /// </summary>
    static bool rewardedReady = true;

    public static bool IsIncentInterstitialReady() => rewardedReady;

    public static void ShowRewardedInterstitial()
    {
        rewardedReady = false;
        Console.WriteLine("AppLovin: rewarded interstitial shown");
    }

    public static void ShowInterstitial() => Console.WriteLine("AppLovin: interstitial shown");

    public static void LoadRewardedInterstitial()
    {
        rewardedReady = true;
        Console.WriteLine("AppLovin: rewarded interstitial loaded");
    }
}

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();
    bool rewardedReady = true, interstitialReady = true;

    public bool isRewardedVideoAvailable() => rewardedReady;

    public bool isInterstitialReady() => interstitialReady;

    public void showRewardedVideo()
    {
        Console.WriteLine(rewardedReady ? "IronSource: rewarded video shown" : "IronSource: rewarded video not ready");
        rewardedReady = false;
    }

    public void showInterstitial()
    {
        Console.WriteLine(interstitialReady ? "IronSource: interstitial shown" : "IronSource: interstitial not ready");
        interstitialReady = false;
    }

    public void loadInterstitial()
    {
        interstitialReady = true;
        Console.WriteLine("IronSource: interstitial loaded");
    }
}
