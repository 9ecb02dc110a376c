// Stand-in for the Android ad plugin: records and prints what the game asks of it; no ad is shown.
using System;
using System.Collections.Generic;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static readonly List<string> requests = new List<string>();

	public static void init(string publisherId) => Record("init " + publisherId);

	public static void createBanner(AdMobAndroidAd ad, AdMobAdPlacement placement) => Record("createBanner " + ad + " at " + placement);

	public static void refreshAd() => Record("refreshAd");

	static void Record(string request)
	{
		requests.Add(request);
		Console.WriteLine("ad plugin: " + request);
	}
}
