/*
 * Drives banner and interstitial ads through the WinPhoneAdMob plugin, acting only when
 * Prefs.GetCD() returns 0. Each event handler is subscribed once, guarded by a flag. An
 * interstitial is shown only after InterCallback marks it ready and at least three loads were
 * requested since the last show.
 */
using System;

using Boo.Lang;

using UnityScript.Lang;

public static class Publicity
{
	[NonSerialized()]
	private static bool hasCallBackInter;
	[NonSerialized()]
	public static bool isInterReady;
	[NonSerialized()]
	public static bool callingInter;
	[NonSerialized()]
	private static int requestCount;
	[NonSerialized()]
	public static bool hasCallBackBanner;
	
	 public static void Start()
	{
		if(!hasCallBackBanner)
		{
			hasCallBackBanner = true;
			Prime31.WinPhoneAdMob.WinPhoneAdMob.receivedAdEvent += new System.Action(receivedAd);
		}
	} /* Start */
	
	 public static void receivedAd()
	{
		GUIScore gs = (GUIScore) UnityEngine.GameObject.Find("GUI").GetComponent(typeof(GUIScore));
		if(gs != null)
		{
			gs.WPLayout();
		}
	} /* receivedAd */
	
	 public static void InsertBanner()
	{
		if(Prefs.GetCD() == 0)
		{
			Prime31.WinPhoneAdMob.WinPhoneAdMob.createBanner("YOUR_BANNER_AD_UNIT_ID",Prime31.WinPhoneAdMob.AdFormat.Banner,Prime31.WinPhoneAdMob.AdHorizontalAlignment.Left,Prime31.WinPhoneAdMob.AdVerticalAlignment.Bottom,false);
		} /* if */
	} /* InsertBanner */
	
	 public static void RemoveBanner()
	{
		if(Prefs.GetCD() == 0)
		{
			Prime31.WinPhoneAdMob.WinPhoneAdMob.removeBanner();
		}
	} /* RemoveBanner */
	
	 public static void CallInterstitial()
	{
		if(Prefs.GetCD() == 0)
		{
			requestCount++;
			callingInter = true;
			Prime31.WinPhoneAdMob.WinPhoneAdMob.loadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID",false);
			// Cleared after the load call, so only a later InterCallback makes an interstitial
			// showable again.
			isInterReady = false;
			if(!hasCallBackInter)
			{
				hasCallBackInter = true;
				Prime31.WinPhoneAdMob.WinPhoneAdMob.interstitialReceivedAdEvent += new System.Action(InterCallback);
			}
		}
	} /* CallInterstitial */
	
	 public static void ShowInterstitial()
	{
		// Example: three CallInterstitial calls bring requestCount to 3, so a ready ad shows and
		// the count drops to 0, needing three more requests.
		if(Prefs.GetCD() == 0 && isInterReady && requestCount >= 3)
		{
			Prime31.WinPhoneAdMob.WinPhoneAdMob.showInterstitial();
			requestCount = 0;
		}
	} /* ShowInterstitial */
	
	 public static void InterCallback()
	{
		isInterReady = true;
		callingInter = false;
	} /* InterCallback */
} /* Publicity */
