/*
 * Runs a store purchase through the IAPSamsung plugin and shows progress on a panel. ActivateTools
 * enables the billing object, subscribes the success and failure handlers and starts the plugin
 * with an item group chosen by game version; DeactivateTools undoes this. MakePurchase maps a
 * product name to a plugin ID and starts the purchase. It then polls _transactionType, which the
 * handlers set, applies the item through PurchaseItems and shows a closable message.
 */
using UnityEngine;
using System.Collections;

public class SamsungPurchaseManager : MonoBehaviour
{
	public GameObject samsungBilling;
	public GameObject purchaseProcessPanel;
	public string m_DebugOutput;
	
	private enum TransactionTypes
	{ none, purchase, failed }
	
	/// <summary>
	/// Shared between the event handlers and the polling coroutine. It is reset to none before each
	/// purchase, then set to purchase or failed by a handler.
	/// </summary>
	private TransactionTypes _transactionType = TransactionTypes.none;
	private string _purchaseItemGroup = "0";
	private string _errorMessage = string.Empty;
	
	public void ActivateTools()
	{
		Debug.Log("ActivateTools Begin");
		samsungBilling.SetActiveRecursively(true);
		IAPSamsungManager.purchasedItemSuccessEvent += purchasedItemSuccessEvent;
		IAPSamsungManager.purchasedItemFailureEvent += purchasedItemFailureEvent;
		
		// Only the Full version gets the first group; Free, Promo Full and Unknown all get the
		// second.
		if (PurchaseItems.GameVersion == "Full")
			_purchaseItemGroup = "100000031361";
		else
			_purchaseItemGroup = "100000031362";
		
		IAPSamsung.initIAP(_purchaseItemGroup, 0, true);
		Debug.Log("ActivateTools Complete");
	}
	
	public void DeactivateTools()
	{
		IAPSamsungManager.purchasedItemSuccessEvent -= purchasedItemSuccessEvent;
		IAPSamsungManager.purchasedItemFailureEvent -= purchasedItemFailureEvent;
		samsungBilling.SetActiveRecursively(false);
	}
	
	public void RequestProductData(int maxNumberOfItems)
	{
		IAPSamsung.requestProductData(maxNumberOfItems);
	}
	
	public void MakePurchase(string productID)
	{
		StartCoroutine(PuchaseProduct(productID));
	}
	
	/// <summary>
	/// Sets the purchase state to processing for the whole run and to complete at the end, whatever
	/// the outcome.
	/// </summary>
	private IEnumerator PuchaseProduct(string product)
	{
		Debug.Log("Samsung PuchaseProduct - Start");
		GameState.CurrentPurchaseState = GameState.PurchaseState.PurchaseProcessing;
		DisplayPurchaseMessage("Verifying your selection.  Please wait...", false);
		
		string samsungProductID = "0";
		
		// Only the six listed product names map to an ID. Any other name keeps 0, so no purchase
		// is sent and the state goes to complete after the wait.
		switch (product)
		{
		case "com.zenvoro.vexblockslite.coinpack10":
			samsungProductID = "000000062358";
			break;
		case "com.zenvoro.vexblockslite.coinpack20":
			samsungProductID = "000000062359";
			break;
		case "com.zenvoro.vexblockslite.coinpack30":
			samsungProductID = "000000062360";
			break;
		case "com.zenvoro.vexblocksfull.coinpack10":
			samsungProductID = "000000062355";
			break;
		case "com.zenvoro.vexblocksfull.coinpack20":
			samsungProductID = "000000062356";
			break;
		case "com.zenvoro.vexblocksfull.coinpack30":
			samsungProductID = "000000062357";
			break;
		}
		
		yield return new WaitForSeconds(2.0f);
		
		Debug.Log("Samsung purchaseProduct - " + product);
		// The flag is cleared before the request so a result left from an earlier purchase is not
		// read as this one's.
		_transactionType = TransactionTypes.none;
		if (samsungProductID != "0")
		{
			_errorMessage = string.Empty;
			IAPSamsung.showProgressDialog(true);
			IAPSamsung.purchaseProduct(samsungProductID);
			yield return StartCoroutine(GetPurchaseResponse(product));
		}
		Debug.Log("Samsung PuchaseProduct - Complete");
		
		GameState.CurrentPurchaseState = GameState.PurchaseState.PurchaseComplete;
		yield return null;
	}
	
	private IEnumerator GetPurchaseResponse(string product)
	{
		bool productFound = false;
		string purchaseMessage = string.Empty;
		yield return new WaitForSeconds(1.5f);
		DisplayPurchaseMessage("Attempting to process your request...", false);
		
		// Checks the flag once per frame and leaves only after a handler has set it.
		while(!productFound)
		{
			if (_transactionType != TransactionTypes.none)
			{
				productFound = true;
				switch (_transactionType)
				{
				case TransactionTypes.purchase:
					// UnlockPackOrAddSolves receives the name this class was called with, not the
					// plugin ID.
					SetPlayerPrefsPurchasedItems(product);
					purchaseMessage = "Purchase Successful!";
					break;
				case TransactionTypes.failed:
					purchaseMessage = _errorMessage;
					break;	
				}
				
			}
			yield return null;
		}
		
		IAPSamsung.showProgressDialog(false);
		DisplayPurchaseMessage(purchaseMessage + "\n\n\nTap Here \nto Close", true);
		yield return null;
	}
	
	public void SetPlayerPrefsPurchasedItems(string product)
	{		
		PurchaseItems.UnlockPackOrAddSolves(product);
	}
	
	/// <summary>
	/// Places the panel at the local origin with z at -5, and shows its Button child only when the
	/// message should be closable.
	/// </summary>
	private void DisplayPurchaseMessage(string message, bool enableOKButton)
	{
		Vector3 vec = Vector3.zero;
		vec.z = vec.z - 5.0f;
		purchaseProcessPanel.transform.localPosition = vec;
		
		if (enableOKButton)
		{
			purchaseProcessPanel.transform.Find("Button").gameObject.SetActiveRecursively(true);
		}
		else	
		{
			purchaseProcessPanel.transform.Find("Button").gameObject.SetActiveRecursively(false);
		}
		purchaseProcessPanel.transform.Find("Label").GetComponent<UILabel>().text = message;
	}
	
	/// <summary>
	/// These handlers do nothing with the item-info results.
	/// </summary>
	public void retrieveItemInfoSuccessEvent(System.Collections.Generic.List<IAPSamsungItem> ItemList)
    {
    }

    public void retrieveItemInfoFailureEvent(string Error)
    {
    }
	
    public void retrievePurchasedItemInfoSuccessEvent(System.Collections.Generic.List<IAPSamsungItem> PurchasedItemList)
    {
    }

    public void retrievePurchasedItemInfoFailureEvent(string Error)
    {
    }
	
    public void purchasedItemSuccessEvent(string ProductID)
    {
		m_DebugOutput = "purchasedItemSuccessEvent: " + ProductID;
		_transactionType = TransactionTypes.purchase;
    }

    /// <summary>
    /// Turns the plugin's error text into a player message by checking for known status codes in
    /// order. The first code found wins, and unmatched text becomes a general retry message. The
    /// flag is set last, so the message is in place when the polling coroutine sees the failure.
    /// </summary>
    public void purchasedItemFailureEvent(string Error)
    {
		m_DebugOutput = "purchasedItemFailureEvent: " + Error;
		_errorMessage = Error;
		
		if (_errorMessage.Contains("STATUS_CODE_CANCEL"))
		{
			_errorMessage = "Transaction canceled by user.";
		}
		else if (_errorMessage.Contains("STATUS_CODE_NETWORKERROR"))
		{
			_errorMessage = "Transaction failed. Network Error. Please check your connection.";
		}
		else if (_errorMessage.Contains("STATUS_CODE_PROCESSERROR"))
		{
			_errorMessage = "Transaction failed. Process Error. Please try again.";
		}
		else if (_errorMessage.Contains("STATUS_CODE_SERVICEUNAVAILABLE"))
		{
			_errorMessage = "Samsung purchase service is temporarily unavailable.";
		}
		else if (_errorMessage.Contains("STATUS_CODE_WRONGPARAM"))
		{
			_errorMessage = "Wrong Paramater. Please contact Drarilin Interactive.";
		}
		else if (_errorMessage.Contains("STATUS_CODE_ITEMGROUPIDNOTFOUND"))
		{
			_errorMessage = "Item Group Error. Please contact Drarilin Interactive.";
		}
		else if (_errorMessage.Contains("STATUS_CODE_ITEMIDNOTFOUND"))
		{
			_errorMessage = "Item Error. Please contact Drarilin Interactive.";
		} 
		else if (_errorMessage.Contains("STATUS_CODE_PAYMENTMETHODNOTFOUND"))
		{
			_errorMessage = "No Payment Method found. Check your Samsung Account.";
		} 
		else if (_errorMessage.Contains("STATUS_CODE_BILLINGFAILED"))
		{
			_errorMessage = "Transaction failed. Please try again.";
		} 
		else 
		{
			_errorMessage = "Error. Please try again.";
		}
		
		_transactionType = TransactionTypes.failed;
    }
}
