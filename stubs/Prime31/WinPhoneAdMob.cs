// Stand-in for the Prime31 WinPhoneAdMob ad plug-in: not the vendor's code; written from the game's calls.
using System;

namespace Prime31.WinPhoneAdMob
{
	public enum AdFormat { Banner }
	public enum AdHorizontalAlignment { Left }
	public enum AdVerticalAlignment { Bottom }

	// No ad service here: no ad is ever received, so the events never fire.
	public static class WinPhoneAdMob
	{
#pragma warning disable 67
		public static event Action receivedAdEvent;
		public static event Action interstitialReceivedAdEvent;
#pragma warning restore 67

		public static void createBanner(string adUnitId, AdFormat format, AdHorizontalAlignment horizontal, AdVerticalAlignment vertical, bool testing) { }
		public static void removeBanner() { }
		public static void loadInterstitial(string adUnitId, bool testing) { }
		public static void showInterstitial() { }
	}
}
