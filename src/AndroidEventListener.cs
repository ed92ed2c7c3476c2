/*
 * Collects in-app billing results for AndroidPurchaseManager. While enabled, it subscribes to
 * IABAndroidManager's billing events, records whether billing is supported, and appends one
 * ProductTransaction for each purchase success, cancellation or failure. AndroidPurchaseManager
 * reads billingSupported before a purchase or restore, clears productTransactions, then polls the
 * list for entries. This class only ever adds to the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidEventListener : MonoBehaviour
{

	/// <summary>
	/// Stays false until billingSupportedEvent fires, so purchase and restore requests are refused
	/// until then.
	/// </summary>
	public bool billingSupported = false;
	public List<ProductTransaction> productTransactions = new List<ProductTransaction>();
	
	void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so a disabled listener records nothing
		// and no handler outlives the component.
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	
	void billingSupportedEvent( bool isSupported )
	{
		Debug.Log( "billingSupportedEvent: " + isSupported );
		billingSupported = isSupported;
	}
	

	
	void purchaseSucceededEvent( string productId, string developerPayload )
	{
		Debug.Log( "purchaseSucceededEvent: " + productId + ", payload: " + developerPayload );
		ProductTransaction transaction = new ProductTransaction();
		transaction.ProductID = productId;
		// Real seconds since startup, unaffected by Time.timeScale.
		transaction.TransactionTime = Time.realtimeSinceStartup;
		transaction.TransactionType = ProductTransaction.TransactionTypes.purchase;
		
		productTransactions.Add(transaction);
	}
	
	
	
	void purchaseCancelledEvent( string productId, string developerPayload )
	{
		Debug.Log( "purchaseCancelledEvent: " + productId + ", payload: " + developerPayload );
		ProductTransaction transaction = new ProductTransaction();
		transaction.ProductID = productId;
		transaction.TransactionTime = Time.realtimeSinceStartup;
		transaction.TransactionType = ProductTransaction.TransactionTypes.cancelled;
		
		productTransactions.Add(transaction);
	}
	

	
	void purchaseFailedEvent( string productId, string developerPayload  )
	{
		Debug.Log( "purchaseFailedEvent: " + productId + ", payload: " + developerPayload );
		ProductTransaction transaction = new ProductTransaction();
		transaction.ProductID = productId;
		transaction.TransactionTime = Time.realtimeSinceStartup;
		transaction.TransactionType = ProductTransaction.TransactionTypes.failed;
		
		productTransactions.Add(transaction);
	}
}
