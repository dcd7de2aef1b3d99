/*
 * Requests a top banner and an interstitial ad through the Google Mobile Ads API and shows the
 * interstitial on demand. Start_BannerBIG must have loaded the interstitial before Show_BannerBIG
 * can display it, and each load call replaces the previous ad object.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AdMob_Manager : MonoBehaviour {
    public const string Rewarded_ID = "YOUR_REWARDED_AD_UNIT_ID";
    public const string Banner_ID = "YOUR_BANNER_AD_UNIT_ID";
    public const string BigBanner_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public InterstitialAd ad;
    BannerView UP_Banner;
	
	void Start ()
	{
    }

    public void Start_Up_Banner()
    {
        // The previous banner is destroyed before a new one takes its place.
        if (UP_Banner != null) UP_Banner.Destroy();
        UP_Banner = new BannerView(Banner_ID, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        UP_Banner.LoadAd(request);
    }

    public void Start_BannerBIG()
    {
        if (ad != null) ad.Destroy();
        ad = new InterstitialAd (BigBanner_ID);
        AdRequest request = new AdRequest.Builder().Build();
        ad.LoadAd(request);
    }

    public void Show_BannerBIG()
    {
        StartCoroutine(Show_Banner());
    }

    public IEnumerator Show_Banner()
    {
        // Readiness is checked only after a half-second delay; if the ad is still not loaded by
        // then, nothing is shown and the call is not retried.
        yield return new WaitForSeconds(0.5f);
        if (ad.IsLoaded())
        {
            ad.Show();
        }
    }
}
