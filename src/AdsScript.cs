/*
 * Static wrappers over the admob plugin's singleton. Each show call passes a size, a screen
 * position, a 0, the shared unit id and an instance name, and the matching remove call passes the
 * same name back. Banners and native ads use separate show and remove calls, and the three
 * interstitial methods make the same call.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shows and removes the game's ads through the admob plugin. Each banner has an instance name,
/// such as "NativeBottomLeft", under which it is removed again.
/// </summary>
public class AdsScript : MonoBehaviour
{
	/// <summary>
	/// The one unit id that every banner and native ad here is shown with.
	/// </summary>
	const string AdUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	//NativeAds
	public static void ShowTopLeftNativeAd()
	{
		// RemoveTopLeftNativeAd removes this ad by the name NativeTopLeft.
		admob.Admob.Instance ().showNativeBannerRelative (new admob.AdSize(280,250),
		                                                  admob.AdPosition.TOP_LEFT, 0,AdUnitId,"NativeTopLeft");
	}

	public static void RemoveTopLeftNativeAd()
	{
		admob.Admob.Instance ().removeNativeBanner ("NativeTopLeft");
	}

	public static void ShowBottomLeftNativeAd()
	{
		admob.Admob.Instance ().showNativeBannerRelative (new admob.AdSize(280,250),
		                                                  admob.AdPosition.BOTTOM_LEFT, 0,AdUnitId,"NativeBottomLeft");
	}

	public static void RemoveBothBottomNativeAds()
	{
		admob.Admob.Instance ().removeNativeBanner ("NativeBottomLeft");
		admob.Admob.Instance ().removeNativeBanner ("NativeBottomRight");
	}

	public static void ShowCenterNativeAd()
	{
		admob.Admob.Instance ().showNativeBannerRelative (new admob.AdSize(280,250),
		                                                  admob.AdPosition.MIDDLE_CENTER, 0,AdUnitId,"NativeCenter");
	}

	public static void RemoveCenterNativeAd()
	{
		admob.Admob.Instance ().removeNativeBanner ("NativeCenter");
	}

	//Banners
	public static void ShowBottomLeftBanner()
	{
		// A banner is shown with showBannerRelative and must be removed with removeBanner under
		// its name, not with removeNativeBanner.
		admob.Admob.Instance ().showBannerRelative (new admob.AdSize(320,50),
		                                            admob.AdPosition.BOTTOM_LEFT, 0,AdUnitId,"BannerBottomLeft");
	}

	public static void RemoveBottomLeftBanner()
	{
		admob.Admob.Instance ().removeBanner ("BannerBottomLeft");
	}

	public static void ShowTopLeftBanner()
	{
		admob.Admob.Instance ().showBannerRelative (new admob.AdSize(320,50),
		                                            admob.AdPosition.TOP_LEFT, 0,AdUnitId,"BannerTopLeft");
	}

	public static void ShowCenterBanner()
	{
		// Unlike the 320x50 banners, the center banner is 300x250.
		admob.Admob.Instance ().showBannerRelative (new admob.AdSize(300,250),
		                                            admob.AdPosition.MIDDLE_CENTER, 0,AdUnitId,"BannerCenter");
	}

	public static void RemoveCenterBanner()
	{
		admob.Admob.Instance ().removeBanner ("BannerCenter");
	}

	//Interstitials
	public static void ShowAdmob()
	{
		// Only the method name tells which game event asked for the ad.
		admob.Admob.Instance ().showInterstitial ();
	}

	public static void ShowAdOnLevelFail()
	{
		admob.Admob.Instance ().showInterstitial ();
	}

	public static void ShowAdOnLevelCompleteOrPause()
	{
		admob.Admob.Instance ().showInterstitial ();
	}
}
