// Stand-in for the Heyzap and AdMob ad services: it prints what it would show and keeps whether the
// banner is up.
using UnityEngine;

public static class AdsManager
{
	public static bool bannerShown;

	public static void ShowBanner()
	{
		bannerShown = true;
		MonoBehaviour.print("ad: banner shown");
	}

	public static void HideBanner()
	{
		bannerShown = false;
		MonoBehaviour.print("ad: banner hidden");
	}

	public static void ShowHeyzapInterstitial()
	{
		MonoBehaviour.print("ad: Heyzap interstitial");
	}

	public static void ShowAdmobInterstitial()
	{
		MonoBehaviour.print("ad: AdMob interstitial");
	}
}
