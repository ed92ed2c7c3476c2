using UnityEngine;
using System.Collections;

public class MoPubController : MonoBehaviour
{
	#region "Property Fields"
	public GameObject mopubTools;
	#endregion	
	
	private string _androidPhoneBannerAd = "YOUR_ANDROID_PHONE_BANNER_AD_UNIT_ID";
	private string _androidPhoneFullscreenAd = "YOUR_ANDROID_PHONE_FULLSCREEN_AD_UNIT_ID";
	private string _androidTabletLeaderboardAd = "YOUR_ANDROID_TABLET_LEADERBOARD_AD_UNIT_ID";
	private string _androidTabletFullscreenAd = "YOUR_ANDROID_TABLET_FULLSCREEN_AD_UNIT_ID";
	private string _iOSPhoneBannerAd = "YOUR_IOS_PHONE_BANNER_AD_UNIT_ID";
	private string _iOSPhoneFullscreenAd = "YOUR_IOS_PHONE_FULLSCREEN_AD_UNIT_ID";
	private string _iOSTabletLeaderboardAd = "YOUR_IOS_TABLET_LEADERBOARD_AD_UNIT_ID";
	private string _iOSTabletFullscreenAd = "YOUR_IOS_TABLET_FULLSCREEN_AD_UNIT_ID";
	
	
	private int random;

	void Start ()
	{
		StartCoroutine(InitalizeAdController());
	}



	private IEnumerator InitalizeAdController()
	{
		
		yield return new WaitForSeconds(2.0f);
			
		if ( !PurchaseItems.AdFree )
		{
			mopubTools.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.5f);
	
			ReloadInterstitials();
	
			yield return StartCoroutine(LoadAds());
		}
		
		StartCoroutine(StopAllAds());	
	}

	
	
	public void LoadFullAds()
	{
		if ( !PurchaseItems.AdFree )
		{
			random = Random.Range(0,2);

			if ( random == 0 )
			{
				MoPubAndroid.showInterstitalAd();
				
				#if UNITY_ANDROID && !UNITY_EDITOR
					ReloadInterstitials();
					
				#endif
			}
		}
	}


	public void HideBannerAds()
	{
		MoPubAndroid.hideBanner( true );
	}


	public void ShowBannerAds()
	{
		MoPubAndroid.hideBanner( false );
	}



	private IEnumerator LoadAds()
	{
		yield return new WaitForSeconds(1.0f);
			
		if ( !PurchaseItems.AdFree )
		{
			float screenInInches = Screen.width/Screen.dpi;
	
	
			//ipad leaderboard 728 width 90 height
					//sgs2 logcat width = 480 height = 800 ppi = 235  320 by 50
					//ipad width = 757 height = 1024 
					//droid x width = 480 height = 854 
					//tab 10.1 width = 1280 height = 800
					//mti pad x width = 1920 height = 1200 ppi = 283 ...1080 by 108
					//asus tab 10.1 width = 1200 height = 800 ppi = 149...1080 by 108
			if ( Screen.currentResolution.width >= 728 && screenInInches > 3.0f )
			{
				MoPubAndroid.createBanner(_androidTabletLeaderboardAd, MoPubAdPlacement.BottomCenter);	
				MoPubAndroid.hideBanner( false );
			}
			else
			{
				MoPubAndroid.createBanner(_androidPhoneBannerAd, MoPubAdPlacement.BottomCenter);
				MoPubAndroid.hideBanner( false );
			}
	
		}
		
		yield return null;
	}


	private IEnumerator StopAllAds()
	{
		bool checkToStopAds = true;

		while(checkToStopAds)
		{
			yield return new WaitForSeconds(2.0f);
			
			if ( PurchaseItems.AdFree )
			{
				MoPubAndroid.hideBanner(true);
				MoPubAndroid.destroyBanner();
				checkToStopAds = false;
			}
		}		
		
		yield return null;
	}

	
	
	private void ReloadInterstitials()
	{
		float screenInInches = Screen.width/Screen.dpi;
	
		
				//ipad leaderboard 728 width 90 height
				//sgs2 logcat width = 480 height = 800 ppi = 235  320 by 50
				//ipad width = 757 height = 1024 
				//droid x width = 480 height = 854 
				//tab 10.1 width = 1280 height = 800
				//mti pad x width = 1920 height = 1200 ppi = 283 ...1080 by 108
				//asus tab 10.1 width = 1200 height = 800 ppi = 149...1080 by 108
		if ( Screen.currentResolution.width >= 728 && screenInInches > 3.0f )
		{
			MoPubAndroid.requestInterstitalAd(_androidTabletFullscreenAd);
		}
		else
		{
			MoPubAndroid.requestInterstitalAd(_androidPhoneFullscreenAd);
		}
	}
}
