// Stand-in for Unity IAP (UnityEngine.Purchasing and .Security, GooglePlayTangle, AppleTangle):
// the billing stand-in. Initialize reports its own catalog's prices at once; every purchase is
// answered unpaid (OnPurchaseFailed, never ProcessPurchase); restore restores nothing.
// The validator checks a receipt in this plain form and throws IAPSecurityException otherwise:
//   {"Store":"GooglePlay","TransactionID":"T1","Payload":"{\"packageName\":\"<bundle id>\",
//    \"productId\":\"<product id>\",\"purchaseToken\":\"...\",\"purchaseTime\":<ms since 1970>}"}
// (purchaseToken and purchaseTime are optional).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum AndroidStore { GooglePlay, SamsungApps }
	public enum PurchaseProcessingResult { Complete, Pending }
	/// <summary>
	/// Only two failure reasons exist here. Unity IAP's PurchaseFailureReason has more, such as
	/// PurchasingUnavailable, ProductUnavailable and SignatureInvalid. This stub only ever reports
	/// UserCancelled.
	/// </summary>
	public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product item, PurchaseFailureReason r);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
		void RestoreTransactions(Action<bool> callback);
	}

	public interface ISamsungAppsExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			storeSpecificId = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }

		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{
			localizedPriceString = priceString;
			localizedTitle = title;
			localizedDescription = description;
			isoCurrencyCode = currencyCode;
			this.localizedPrice = localizedPrice;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
		public string transactionID { get; private set; }
		public string receipt { get; private set; }

		public Product(ProductDefinition definition, ProductMetadata metadata, string transactionID, string receipt)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = true;
			this.transactionID = transactionID;
			this.receipt = receipt;
		}
	}

	public class ProductCollection
	{
		public Product[] all { get; private set; }

		public ProductCollection(Product[] all)
		{
			this.all = all;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class StandardPurchasingModule
	{
		public AndroidStore androidStore { get; private set; }

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule { androidStore = AndroidStore.GooglePlay };
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// The module is ignored and a bare builder is returned, whereas Unity IAP configures the
		/// builder's stores from the module it is given.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			new BillingStandIn(listener, builder).Start();
		}
	}

	// The store: its catalog's prices, no payment ever taken.
	class BillingStandIn : IStoreController, IExtensionProvider, IAppleExtensions, ISamsungAppsExtensions
	{
		static readonly Dictionary<string, decimal> catalog = new Dictionary<string, decimal>
		{
			{ "com.weldarex.dropa.250c", 0.99m },
			{ "com.weldarex.dropa.500c", 1.99m },
			{ "com.weldarex.dropa.1250c", 3.99m },
			{ "com.weldarex.dropa.2000c", 5.99m },
			{ "com.weldarex.dropa.2500c", 6.99m },
			{ "com.weldarex.dropa.8000c", 14.99m },
			{ "com.weldarex.dropa.noads", 1.99m },
		};
		const decimal otherPrice = 0.99m;

		readonly IStoreListener listener;
		readonly ProductCollection collection;

		public BillingStandIn(IStoreListener listener, ConfigurationBuilder builder)
		{
			this.listener = listener;
			Product[] all = new Product[builder.products.Count];
			for (int i = 0; i < all.Length; i++)
			{
				ProductDefinition d = builder.products[i];
				decimal price;
				if (!catalog.TryGetValue(d.id, out price)) price = otherPrice;
				// Prices always read as US dollars with two decimals, so 3.99m gives "$3.99". The
				// title is the product id and the description is empty, whereas Unity IAP fills
				// this metadata from the store, localized.
				string text = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
				all[i] = new Product(d, new ProductMetadata(text, d.id, string.Empty, "USD", price), null, null);
			}
			collection = new ProductCollection(all);
		}

		public void Start()
		{
			if (collection.all.Length == 0)
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
			else
				listener.OnInitialized(this, this);
		}

		public ProductCollection products
		{
			get { return collection; }
		}

		public void InitiatePurchase(Product product)
		{
			Debug.Log("billing: " + product.definition.id + " not paid");
			listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return this is T ? (T)(object)this : default(T);
		}

		/// <summary>
		/// The callback is dropped and never runs, whereas in Unity IAP it is called when an Ask to
		/// Buy purchase is deferred on Apple stores.
		/// </summary>
		public void RegisterPurchaseDeferredListener(Action<Product> callback)
		{
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			Debug.Log("billing: nothing to restore");
			callback(true);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState { Purchased }

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public GooglePurchaseState purchaseState { get; internal set; }
		public string purchaseToken { get; internal set; }
	}

	public class AppleInAppPurchaseReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public string originalTransactionIdentifier { get; internal set; }
		public DateTime subscriptionExpirationDate { get; internal set; }
		public DateTime cancellationDate { get; internal set; }
		public int quantity { get; internal set; }
	}

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	public class CrossPlatformValidator
	{
		readonly string bundleId;

		/// <summary>
		/// Both keys are ignored, so no signature is ever checked. Unity IAP's validator verifies
		/// Google receipts against the public key and Apple receipts against the root certificate,
		/// and it accepts Apple receipts, which this stub rejects as an unknown store.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
			bundleId = appBundleId;
		}

		public IPurchaseReceipt[] Validate(string receipt)
		{
			if (string.IsNullOrEmpty(receipt)) throw new IAPSecurityException("empty receipt");
			try
			{
				using (JsonDocument outer = JsonDocument.Parse(receipt))
				{
					JsonElement r = outer.RootElement;
					if (r.GetProperty("Store").GetString() != "GooglePlay") throw new IAPSecurityException("unknown store");
					using (JsonDocument inner = JsonDocument.Parse(r.GetProperty("Payload").GetString()))
					{
						JsonElement p = inner.RootElement;
						if (p.GetProperty("packageName").GetString() != bundleId) throw new IAPSecurityException("receipt of another app");
						string productId = p.GetProperty("productId").GetString();
						if (string.IsNullOrEmpty(productId)) throw new IAPSecurityException("no product");
						JsonElement e;
						GooglePlayReceipt g = new GooglePlayReceipt();
						g.productID = productId;
						g.transactionID = r.GetProperty("TransactionID").GetString();
						g.purchaseState = GooglePurchaseState.Purchased;
						g.purchaseToken = p.TryGetProperty("purchaseToken", out e) ? e.GetString() : string.Empty;
						g.purchaseDate = p.TryGetProperty("purchaseTime", out e) ? DateTimeOffset.FromUnixTimeMilliseconds(e.GetInt64()).UtcDateTime : DateTime.UtcNow;
						return new IPurchaseReceipt[] { g };
					}
				}
			}
			catch (IAPSecurityException) { throw; }
			catch (Exception ex) when (ex is JsonException || ex is KeyNotFoundException || ex is InvalidOperationException || ex is FormatException)
			{
				throw new IAPSecurityException("malformed receipt: " + ex.Message);
			}
		}
	}
}

// Stand-ins for the obfuscated store keys the validator is built with.
public static class GooglePlayTangle
{
	public static byte[] Data() { return new byte[0]; }
}

public static class AppleTangle
{
	public static byte[] Data() { return new byte[0]; }
}
