/*
 * On click, hides banner ads through the MoPubController on the GameObject named "MoPub".
 */
using UnityEngine;

public class HideAdsOnClick : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	
	
	private void OnClick() 
	{
		GameObject.Find("MoPub").GetComponent<MoPubController>().HideBannerAds();
	}
	
}
