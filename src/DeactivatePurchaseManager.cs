using UnityEngine;
using DataContracts;

public class DeactivatePurchaseManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

		
	}
	
	
	
	private void OnClick() 
	{
		if ( PurchaseItems.AppTartet == ApplicationTarget.GooglePlayFree ||
			PurchaseItems.AppTartet == ApplicationTarget.GooglePlayFull ||
			PurchaseItems.AppTartet == ApplicationTarget.GooglePlayPromo ) 
		{
			#if UNITY_ANDROID && !UNITY_EDITOR
				GameObject.Find("PurchaseManager").GetComponent<AndroidPurchaseManager>().DeactivateAndroidPurchaseTools();	
			#endif
		}
		
		if ( PurchaseItems.AppTartet == ApplicationTarget.SamsungFull ) 
		{
			#if UNITY_ANDROID && !UNITY_EDITOR
				GameObject.Find("SamsungPurchaseManagerPlugin").GetComponent<SamsungPurchaseManager>().DeactivateTools();	
			#endif
		}
	}
	
}
