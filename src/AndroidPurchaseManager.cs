/*
 * Drives Android in-app purchases and restores from the UI, reporting each step on a shared
 * message panel. Activation turns on the billing object and initialises IABAndroid with a key
 * chosen by PurchaseItems.GameVersion. MakePurchase and RestorePurchases start coroutines that
 * check the listener's billingSupported flag, clear its transaction list, call IABAndroid, then
 * wait for AndroidEventListener to fill that list. Purchased products found there are passed to
 * PurchaseItems.UnlockPackOrAddSolves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AndroidPurchaseManager : MonoBehaviour
{
	#region "Property Fields"
	public GameObject androidBilling;
	public GameObject androidEventListener;  //AndroidEventManager
	public GameObject purchaseProcessPanel;
	#endregion
	
	/// <summary>
	/// Shared by both flows and reset at the start of each; it decides between the timeout or
	/// none-found message and the result message.
	/// </summary>
	private bool _eventReceived = false;
	
	// Use this for initialization
	public void ActivateAndroidPurchaseTools() 
	{
		ActivateTools();
	}
	
	
	private void ActivateTools()
	{
		Debug.Log("ActivateTools - Start");
		androidBilling.SetActiveRecursively(true);
		// Any GameVersion other than the two named strings takes the last branch, so init is
		// called exactly once per activation.
		if ( PurchaseItems.GameVersion == "Full" )
		{
			string base64 = "YOUR_FULL_VERSION_BASE64_PUBLIC_KEY";
			IABAndroid.init(base64);
		}
		else if ( PurchaseItems.GameVersion == "Promo Full" )
		{
			string base64 = "YOUR_FREE_VERSION_BASE64_PUBLIC_KEY";
			IABAndroid.init(base64);
		}
		else
		{
			string base64 = "YOUR_FREE_VERSION_BASE64_PUBLIC_KEY";
			IABAndroid.init(base64);
		}
		
		Debug.Log("ActivateTools - Complete");
	}
	
	
	public void DeactivateAndroidPurchaseTools()
	{
		Debug.Log("DeactivateAndroidPurchaseTools");
		androidBilling.SetActiveRecursively(false);
	}
	
	
	
	
	public void SetPlayerPrefsPurchasedItems(string product)
	{
		// The same call handles newly bought and restored products.
		PurchaseItems.UnlockPackOrAddSolves(product);
	}
	
	
	
	
	/// <summary>
	/// Moves the panel to local z = -5, then sets the back button's visibility and the label text.
	/// Children named "Button (Back)" and "Label" must exist.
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
		StartCoroutine(PuchaseProduct(product));
	}
	
	
	
	private IEnumerator PuchaseProduct(string product)
	{
		// Reset first so that a result from an earlier flow cannot count for this one.
		_eventReceived = false;
		GameState.CurrentPurchaseState = GameState.PurchaseState.PurchaseProcessing;
		
		Debug.Log("PuchaseProduct - Start");
		
		DisplayPurchaseMessage( "Verifying your selection.  Please wait..." , false );
		
		
		// billingSupported is read only after this two-second pause, while the panel shows the
		// wait message without a back button.
		yield return new WaitForSeconds(2.0f);
		
		if ( androidEventListener.GetComponent<AndroidEventListener>().billingSupported )
		{
			// Cleared before the request so that only events for this purchase can be matched.
			androidEventListener.GetComponent<AndroidEventListener>().productTransactions.Clear();

			Debug.Log("purchaseProduct - " + product);
			IABAndroid.purchaseProduct(product);
			
			// Waiting on the nested coroutine keeps PurchaseState at PurchaseProcessing until the
			// response loop ends.
			yield return StartCoroutine(GetPurchaseResponse(product));

		}
		else
		{
			DisplayPurchaseMessage( "Goggle indicates that billing is not supported on this device. Please try again.\n\n\nTap Here \nto Close" , true );
		}
		
		
		Debug.Log("PuchaseProduct - Complete");
		// Reached on both branches, including when billing is unsupported.
		GameState.CurrentPurchaseState = GameState.PurchaseState.PurchaseComplete;
			
		yield return null;
	}
		
	

		
		
	/// <summary>
	/// Polls the listener's list up to 30 times, every half second plus one frame, which is about
	/// 15 seconds (30 × 0.5) before giving up. The first entry whose ProductID equals product
	/// decides the message, and only a purchase entry unlocks content.
	/// </summary>
	private IEnumerator GetPurchaseResponse(string product)
	{
		int loopCount = 0;
		int maxLoopCount = 30; //should set up a good 15 seconds
		bool productFound = false;		
		string purchaseMessage = string.Empty;
		
		while( (loopCount < maxLoopCount) && !productFound )
		{
			// The number shown is maxLoopCount / 2, which is 15 on every pass.
			DisplayPurchaseMessage( "Verifying your selection.  Please wait (" + (maxLoopCount / 2) + ")" , false );
			yield return new WaitForSeconds(0.5f);
			
			List<ProductTransaction> transactionList = androidEventListener.GetComponent<AndroidEventListener>().productTransactions;
			
			
			// Find returns null when no entry matches, so polling goes on until a match is found
			// or the limit is reached.
			if (transactionList != null && transactionList.Find(t => t.ProductID == product) != null )
			{
				productFound = true;
				_eventReceived = true;
				
				ProductTransaction trans = transactionList.Find(t => t.ProductID == product);
				
				switch (trans.TransactionType)
				{
					case ProductTransaction.TransactionTypes.purchase:
					{
						SetPlayerPrefsPurchasedItems(product);
						purchaseMessage = "Purchase Successful!";
						break;
					}
					
					case ProductTransaction.TransactionTypes.cancelled:
					{
						purchaseMessage = "Purchase Cancelled.";
						break;	
					}
					
					case ProductTransaction.TransactionTypes.failed:
					{
						purchaseMessage = "Purchase Failed. Please try your purchase again.";
						break;	
					}
				}		
			}
					
			// The counter still advances after a match, but productFound ends the loop at the next
			// check.
			loopCount ++;
			yield return null;				
		}
	
		
		// False here only when no matching entry arrived within the loop.
		if (!_eventReceived)
		{
			DisplayPurchaseMessage( "Purchase did not complete in a timly manner. If you believe you made a purchase, re-launch the game.\n\n\nTap Here \nto Close" , true );
		}
		else
		{
			DisplayPurchaseMessage( purchaseMessage + "\n\n\nTap Here \nto Close" , true );
		}
		
		yield return null;
		
	}
		


	
	public void RestorePurchases()
	{
		StartCoroutine(RestorePurchaedItems());
	}
	
	
	
	private IEnumerator RestorePurchaedItems()
	{
		if ( androidEventListener.GetComponent<AndroidEventListener>().billingSupported )
		{
			androidEventListener.GetComponent<AndroidEventListener>().productTransactions.Clear();
			IABAndroid.restoreTransactions();
			yield return StartCoroutine(GetRestoreResponses());

		}
		else
		{
			DisplayPurchaseMessage( "Goggle indicates that billing is not supported on this device. Please try again.\n\n\nTap Here \nto Close" , true );
		}
		
		yield return null;
	}
	
	
	
	private IEnumerator GetRestoreResponses()
	{
		_eventReceived = false;
		DisplayPurchaseMessage( "Verifying purchase list. This will take about 10 seconds. Please wait..." , false );
		// A restore is not polled. It waits a fixed 15 seconds and then processes whatever events
		// have arrived.
		yield return new WaitForSeconds(15.0f);
		
		List<ProductTransaction> transactionList = androidEventListener.GetComponent<AndroidEventListener>().productTransactions ;
		
		if (transactionList != null)
		{
			// Any entry, including a cancelled or failed one, sets _eventReceived, but only
			// purchase entries unlock content.
			foreach( ProductTransaction p in transactionList )
			{
				_eventReceived = true;
				
				if ( p.TransactionType == ProductTransaction.TransactionTypes.purchase )
				{
					SetPlayerPrefsPurchasedItems(p.ProductID);
				}
			}					
		}
		
		// Emptied after processing so that a later purchase poll cannot match a restored entry.
		androidEventListener.GetComponent<AndroidEventListener>().productTransactions.Clear();
		transactionList.Clear();
		
		if (!_eventReceived)
		{
			DisplayPurchaseMessage( "No purchases found.\n\n\nTap Here \nto Close" , true );
		}
		else
		{
			DisplayPurchaseMessage( "Purchases Restored!\n\n\nTap Here \nto Close" , true );
		}
		
		yield return null;
	}
}
