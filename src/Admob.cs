/*
 * Keeps the screen awake, initialises the Android AdMob plugin and shows a smart banner at the
 * bottom centre.
 */
using System.Collections;
using UnityEngine;

public class Admob : MonoBehaviour
{
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");

        AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);

    }

    /// <summary>
    /// Loops for as long as it runs, requesting a new ad every 30 seconds of scaled time.
    /// </summary>
    IEnumerator RefreshAd()
    {
        while (true)
        {
            yield return new WaitForSeconds(30f);
            AdMobAndroid.refreshAd();
        }
    }
}
