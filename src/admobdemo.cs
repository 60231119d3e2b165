/*
 * Draws an immediate-mode test menu of buttons that trigger ad and analytics calls. Each button is
 * 500 by 70 pixels, stacked at 75-pixel steps. Per-network buttons appear only in the scene named
 * Test, while the banner show and hide buttons and Next appear in every scene.
 */
using UnityEngine;
public class admobdemo : MonoBehaviour {

	void OnGUI()
	{
		if (Application.loadedLevelName == "Test") {
			if (GUI.Button (new Rect (0, 0, 500, 70), "GA")) {
				GoogleAnalyticsV4.instance.LogScreen (Application.loadedLevelName);
			}
			if (GUI.Button (new Rect (0, 75, 500, 70), "AdmobInit")) {
				AdmobScript.instance.showInterstitial ();

			}
			if (GUI.Button (new Rect (0, 150, 500, 70), "FBInit")) {
				InterstitialAdTest.instance.ShowInterstitial ();

			}
			if (GUI.Button (new Rect (0, 225, 500, 70), "Unity")) {
				UnityAdsHelper.ShowAd ();

			}
			if (GUI.Button (new Rect (0, 300, 500, 70), "CB")) {
				ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			}
			if (GUI.Button (new Rect (0, 375, 500, 70), "Applovin")) {
				// Shows the rewarded interstitial when one is ready. Otherwise it shows a plain
				// interstitial and requests a rewarded one for a later press.
				if (AppLovin.IsIncentInterstitialReady ()) {
					AppLovin.ShowRewardedInterstitial ();
				} else {
					AppLovin.ShowInterstitial ();
					AppLovin.LoadRewardedInterstitial ();
				}
			}
			if (GUI.Button (new Rect (0, 450, 500, 70), "IS")) {
				// Rewarded video takes priority over an interstitial, and a new interstitial is
				// requested after either is shown. Nothing happens when neither is ready.
				if (IronSource.Agent.isRewardedVideoAvailable ()) {


					IronSource.Agent.showRewardedVideo ();
					IronSource.Agent.loadInterstitial ();

				} else if (IronSource.Agent.isInterstitialReady ()) {
					IronSource.Agent.showInterstitial ();
					IronSource.Agent.loadInterstitial ();


				}
			}
		}
		// Shows banners from three providers at once; the button below hides the same three.
		if (GUI.Button (new Rect (0, 525, 500, 70), "ShowBanners")) {
			AdmobScript.BannerTR ();
			AdViewTest.instance.ShowBannerBottom ();

			UnityAdsHelper.ShowBannerAd ();
		}
		if (GUI.Button (new Rect (0, 600, 500, 70), "HideBanners")) {
			AdmobScript.Hidee ();
			AdViewTest.instance.Hidee ();
			UnityAdsHelper.Hidee ();
		}
		// Test and RewardedVideoAdScene lead to NativeAdScene, and NativeAdScene leads back to
		// Test. Any other scene name does nothing.
		if (GUI.Button (new Rect (0, 675, 500, 70), "Next")) {
			if (Application.loadedLevelName == "NativeAdScene") {
				Application.LoadLevel ("Test");
			} else if (Application.loadedLevelName == "Test") {
				Application.LoadLevel ("NativeAdScene");
			} else if (Application.loadedLevelName == "RewardedVideoAdScene") {
				Application.LoadLevel ("NativeAdScene");
			}

		}

	}
}
