/*
 * Holds iOS purchase hooks in the same shape as the Android manager. ActivateTools turns on the
 * store kit object and calls GetAndSetPlayerPrefsPurchasedItems. SetPlayerPrefsPurchasedItems
 * passes a product to PurchaseItems.UnlockPackOrAddSolves, and DisplayPurchaseMessage shows the
 * shared purchase panel.
 */
using UnityEngine;
using System.Collections;

public class ApplePurchaseManager : MonoBehaviour
{

	public GameObject storeKit;
	public GameObject appleEventListener;
	public GameObject purchaseProcessPanel;
		
	private bool _canMakePayments = false;
	private bool _eventReceived = false;
	
	
	public void ActivateStoreKitTools()
	{
	}
	
	
	private void ActivateTools()
	{
		storeKit.SetActiveRecursively(true);
		GetAndSetPlayerPrefsPurchasedItems();
	}
	
	
	
	public void DeactivateStoreKitTools()
	{
	}

	
	
	public void GetAndSetPlayerPrefsPurchasedItems()
	{

	}
	
	
	
	
	public void GetPlayerPrefsPurchasedItems()
	{
	}
	
	
	
	
	public void SetPlayerPrefsPurchasedItems(string product)
	{
		PurchaseItems.UnlockPackOrAddSolves(product);
	}
	
	
	
	
	
	/// <summary>
	/// Moves the panel to local z = -5, toggles its "Button (Back)" child, and writes the message
	/// into the "Label" child's UILabel.
	/// </summary>
	private void DisplayPurchaseMessage(string message, bool enableOKButton)
	{
		Vector3 showPos = Vector3.zero;
		showPos.z -= 5.0f;
			
		purchaseProcessPanel.transform.localPosition = showPos;
		
		if (enableOKButton)
		{
			purchaseProcessPanel.transform.Find("Button (Back)").gameObject.SetActiveRecursively(true);
		}
		else
		{
			purchaseProcessPanel.transform.Find("Button (Back)").gameObject.SetActiveRecursively(false);
		}
		
		purchaseProcessPanel.transform.Find("Label").GetComponent<UILabel>().text = message;
	}
	
	
	public void MakePurchase(string product)
	{		
	}
	
	
	
	private IEnumerator PuchaseProduct(string product)
	{
		yield return null;
	}
	
	
	
	private IEnumerator GetPurchaseResponse(string product)
	{		
		yield return null;
	}
		
	
	
	
	public void RestorePurchases()
	{
	
	}
	
	
	
	private IEnumerator RestorePurchaedItems()
	{
		yield return null;
	}
	
	
	
	private IEnumerator GetRestoreResponses()
	{
		yield return null;
	}
}
