/*
 * Wraps the native billing plugin in a scene singleton. Awake publishes the instance and takes the
 * product list from the plugin's billing settings. Start waits one second and then asks the store
 * for those products. OnEnable and OnDisable subscribe and unsubscribe the two plugin events.
 * Purchases and restores are started through the public methods, and their results come back
 * asynchronously through the event handlers, which only write to the log.
 */
using UnityEngine;
using System.Collections;
using VoxelBusters.NativePlugins;
using System.Collections.Generic;

public class BillingManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so the last instance to wake replaces any earlier one, and callers that
	/// run before any Awake see null.
	/// </summary>
	public static BillingManager instance { get; private set; }
	int							m_productIter;
	/// <summary>
	/// Filled from the billing settings in Awake. BuyProduct(int) indexes into this list, so its
	/// order decides which index means which product.
	/// </summary>
	public List<BillingProduct> _products;

	void Awake()
	{
		instance = this;
		_products = VoxelBusters.NativePlugins.NPSettings.Billing.Products;
	}

	IEnumerator Start()
	{
		// The product request is delayed by one second after Start begins instead of being sent in
		// Awake.
		yield return new WaitForSeconds(1);
		RequestBillingProducts(_products);
	}
	
	void OnEnable ()
	{
		// A missing Android public key only logs a warning; the event subscriptions below still go
		// ahead.
		if (string.IsNullOrEmpty(NPSettings.Billing.Android.PublicKey))
		{
			Debug.LogWarning("Alert : Add public key in NPSettings for billing on Android. Else purchase process will be aborted.");
		}
		// These subscriptions are removed in OnDisable, so a disabled manager gets no callbacks
		// and enabling it again does not register the handlers twice.
		Billing.BillingProductsRequestFinishedEvent += BillingProductsRequestFinishedEvent;
		Billing.TransactionFinishedEvent += TransactionFinishedEvent;
	}

	void OnDisable ()
	{
		Billing.BillingProductsRequestFinishedEvent -= BillingProductsRequestFinishedEvent;
		Billing.TransactionFinishedEvent -= TransactionFinishedEvent;
	}
	
	public void RequestBillingProducts (List<BillingProduct> products)
	{
		NPBinding.Billing.RequestForBillingProducts(products);
	}
	
	
	// Method used to request NPBinding.Billing system to restore completed transactions.
	public void RestoreCompletedTransactions ()
	{
		NPBinding.Billing.RestoreCompletedTransactions();
	}
	
	public void BuyProduct (string _productIdentifier)
	{
		NPBinding.Billing.BuyProduct(_productIdentifier);
	}

	public void BuyProduct(int index)
	{
		// index must be within _products; an out-of-range value makes the List indexer throw
		// ArgumentOutOfRangeException.
		NPBinding.Billing.BuyProduct(_products[index].ProductIdentifier);
	}
	
	public bool IsProductPurchased (string _productIdentifier)
	{
		return NPBinding.Billing.IsProductPurchased (_productIdentifier);
	}

	
	#region	Event Listeners
	/// <summary>
	/// Runs when the request from Start completes. A null or empty _error counts as success, and
	/// each product received is logged.
	/// </summary>
	private void BillingProductsRequestFinishedEvent (IList _regProductsList, string _error)
	{
		Debug.Log ("Received Billing Products Request Event =======================");
		if (string.IsNullOrEmpty (_error))
		{
			Debug.Log ("Received products count  ======================= " + _regProductsList.Count);
			
			//Print all products that were received
			foreach (BillingProduct each in _regProductsList)
			{
				Debug.Log (each.ToString ());
			}        
		}
		else
		{
			Debug.Log ("Error = ======================= " + _error);
		}
	}
	
	/// <summary>
	/// Each finished transaction is unpacked into locals, but only its error text is logged, and
	/// only when that text is non-empty.
	/// </summary>
	private void TransactionFinishedEvent (IList _finishedTransactions)
	{
		foreach (BillingTransaction transaction in _finishedTransactions)
		{
			if(transaction.TransactionState == eBillingTransactionState.PURCHASED || transaction.TransactionState == eBillingTransactionState.RESTORED)
			{
				if(transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
				{
				}
			}

			string _identifier								= transaction.ProductIdentifier;
			System.DateTime _transactionDateUTC				= transaction.TransactionDateUTC;
			System.DateTime _transactionDateLocal			= transaction.TransactionDateLocal;
			string _transactionIdentifier					= transaction.TransactionIdentifier;
			string _transactionReceipt						= transaction.TransactionReceipt;
			eBillingTransactionState _transactionState		= transaction.TransactionState;
			eBillingTransactionVerificationState _verification= transaction.VerificationState;
			string _transactionError						= transaction.Error;
			string _purchaseReceipt							= transaction.RawPurchaseData;
			
			if (!string.IsNullOrEmpty(_transactionError))
			{
				Debug.Log ("========== Error Description = " + _transactionError);
			}
		}
	}
	#endregion
}
