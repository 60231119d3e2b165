/*
 * Groups ad network identifiers as public static strings and two compile-time constants, so any
 * script can read them without holding an instance of this MonoBehaviour.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AddIds : MonoBehaviour
{
    public static string AdmobBannerId = string.Empty;
    public static string FBBanner = "YOUR_FB_BANNER_PLACEMENT_ID";


    public static string AdmobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    public static string FBInit = "YOUR_FB_INTERSTITIAL_PLACEMENT_ID";
    public static string FBNative = "YOUR_FB_NATIVE_PLACEMENT_ID";
    /// <summary>
    /// Being const, these two values are fixed at compile time, while the static fields can be
    /// reassigned at runtime.
    /// </summary>
    public const string ChartbostApp = "YOUR_CHARTBOOST_APP_ID";
    public const string ChartboostSig = "YOUR_CHARTBOOST_APP_SIGNATURE";
    public static string UnityAdId = string.Empty;
    public static string Appkey = string.Empty;
}
