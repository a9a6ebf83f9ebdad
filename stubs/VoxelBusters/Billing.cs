// Stand-in for VoxelBusters Native Plugins' billing (Billing, BillingProduct, BillingTransaction,
// NPSettings.Billing): an app store that answers unpaid. A products request answers with the products
// asked for; a purchase fails unverified and a restore finds nothing, unless MarkPaid(productId) was
// called, in which case the purchase or restore raises a PURCHASED, SUCCESS transaction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

	public enum eBillingTransactionVerificationState { NOTCHECKED, SUCCESS }

	public class BillingProduct
	{
		public string ProductIdentifier { get; set; }

		public override string ToString() { return "[BillingProduct: ProductIdentifier=" + ProductIdentifier + "]"; }
	}

	public class BillingTransaction
	{
		public string ProductIdentifier;
		public DateTime TransactionDateUTC = DateTime.UtcNow;
		public DateTime TransactionDateLocal = DateTime.Now;
		public string TransactionIdentifier = Guid.NewGuid().ToString();
		public string TransactionReceipt = "";
		public eBillingTransactionState TransactionState;
		public eBillingTransactionVerificationState VerificationState;
		public string Error;
		public string RawPurchaseData = "";
	}

	public class Billing
	{
		public delegate void BillingProductsRequestFinished(IList _regProductsList, string _error);
		public delegate void TransactionFinished(IList _finishedTransactions);

		public static event BillingProductsRequestFinished BillingProductsRequestFinishedEvent;
		public static event TransactionFinished TransactionFinishedEvent;

		HashSet<string> paid = new HashSet<string>();

		// Test hook: from now on the store says this product was paid for.
		public void MarkPaid(string productId)
		{
			paid.Add(productId);
		}

		public void RequestForBillingProducts(List<BillingProduct> products)
		{
			if (BillingProductsRequestFinishedEvent != null) BillingProductsRequestFinishedEvent(products, null);
		}

		public void BuyProduct(string productId)
		{
			BillingTransaction t = paid.Contains(productId)
				? Paid(productId)
				: new BillingTransaction { ProductIdentifier = productId, TransactionState = eBillingTransactionState.FAILED,
					VerificationState = eBillingTransactionVerificationState.NOTCHECKED, Error = "Purchase failed: no app store on this device." };
			Finish(new List<BillingTransaction> { t });
		}

		public void RestoreCompletedTransactions()
		{
			List<BillingTransaction> found = new List<BillingTransaction>();
			foreach (string id in paid) found.Add(Paid(id));
			Finish(found);
		}

		public bool IsProductPurchased(string productId)
		{
			return paid.Contains(productId);
		}

		BillingTransaction Paid(string productId)
		{
			return new BillingTransaction { ProductIdentifier = productId, TransactionState = eBillingTransactionState.PURCHASED,
				VerificationState = eBillingTransactionVerificationState.SUCCESS };
		}

		internal static void ClearEvents()
		{
			BillingProductsRequestFinishedEvent = null;
			TransactionFinishedEvent = null;
		}

		void Finish(IList transactions)
		{
			if (TransactionFinishedEvent != null) TransactionFinishedEvent(transactions);
		}
	}

	// The plugin's settings that the scene fills in: the products on sale and the Android store key.
	public static class NPSettings
	{
		public class BillingSettings
		{
			public class AndroidSettings
			{
				public string PublicKey;
			}

			public List<BillingProduct> Products = new List<BillingProduct>();
			public AndroidSettings Android = new AndroidSettings();
		}

		public static BillingSettings Billing = new BillingSettings();
	}
}
