/*
 * Shows a bottom AdMob banner at startup unless the "AdsCancel" value saved with ES3 is above
 * zero. Screens whose physical diagonal exceeds 6.5 inches get the smart banner size, and smaller
 * ones get the standard size.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour {

	private AdRequest request;

	void Start(){

		//広告出すのやめたので
		if (ES3.Load<int>("AdsCancel", 0) <= 0){
			// A missing key loads as 0, so the banner is requested by default.
			RequestBanner();
		}
	}

	public void RequestBanner() {

		string adUnitId;
		BannerView bannerView;

		//画面が一定以上のサイズだったらSmart Bannerにする
		if (DeviceDiagonalSizeInInches() > 6.5f)
		{
			MobileAds.Initialize("YOUR_ADMOB_APP_ID");
			adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
			bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		}
		else
		{
			MobileAds.Initialize("YOUR_ADMOB_APP_ID");
			adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
			bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		}


		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}

	public static float DeviceDiagonalSizeInInches()
	{
		// Pixels divided by dots per inch give inches. For example, 1080×1920 at 400 dpi gives 2.7
		// by 4.8, a diagonal of about 5.5, so the standard banner is used. A dpi of 0 makes the
		// values infinite, which selects the smart banner.
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;
		float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

		return diagonalInches;
	}
}
