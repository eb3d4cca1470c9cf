// Stand-in for Prime31's IAP combo plugin (Google Play / App Store billing): no store here, so it answers unpaid.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId;
		public string title;
		public string description;
		public string price;
		public string currencyCode;
	}

	public class GooglePurchase
	{
		public string productId;
	}

	public static class IAP
	{
		// The store's side, set by a test: the catalogue, the products it answers paid, the items owned.
		public static List<IAPProduct> products = new List<IAPProduct> ();
		public static List<string> paidProductIds = new List<string> ();
		public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase> ();

		public static void init (string androidPublicKey)
		{
		}

		public static void requestProductData (string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			completionHandler (products.FindAll (p => Array.IndexOf (androidSkus, p.productId) >= 0));
		}

		public static void purchaseConsumableProduct (string productId, Action<bool, string> completionHandler)
		{
			purchaseNonconsumableProduct (productId, completionHandler);
		}

		public static void purchaseNonconsumableProduct (string productId, Action<bool, string> completionHandler)
		{
			bool paid = paidProductIds.Contains (productId);
			completionHandler (paid, paid ? null : "not paid");
		}

		// Nothing is in an App Store purchase history here.
		public static void restoreCompletedTransactions (Action<string> completionHandler)
		{
		}
	}

	public static class Utils
	{
		public static void logObject (object obj)
		{
		}
	}
}
