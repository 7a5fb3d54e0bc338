// Stand-in for TsAdsManager, the ads manager for AdMob and Chartboost: it prints each call and shows no ad.
using System;

public static class TsAdsManager
{
	static void Print(string call) { Console.WriteLine("[ads] TsAdsManager." + call); }

	public static void ShowAdmobInterstitial() { Print("ShowAdmobInterstitial"); }
	public static void InitializeAdmobInterstitial() { Print("InitializeAdmobInterstitial"); }
	public static void ShowChartboost() { Print("ShowChartboost"); }
	public static void HideAdmob() { Print("HideAdmob"); }
	public static void initializeAllAdsWithoutConsent() { Print("initializeAllAdsWithoutConsent"); }
}
