// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store; purchases answer unpaid unless a test sets UnityPurchasing.TestPaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum InitializationFailureReason { NoProductsAvailable }
	public enum PurchaseFailureReason { ProductUnavailable, UserCancelled }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
		public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public ProductMetadata(decimal price) { localizedPriceString = "$" + price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// Always true in this stub, whereas Unity IAP reports whether the store offers the
		/// product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
	}

	public class ProductCollection
	{
		public Product[] all { get; private set; }
		public ProductCollection(Product[] all) { this.all = all; }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public static class UnityPurchasing
	{
		public static bool TestPaid;
		public static readonly List<string> TestPurchases = new List<string>();
		static readonly decimal[] prices = { 0.99m, 1.99m, 2.99m, 4.99m, 9.99m, 19.99m };

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Prices are invented by order: the i-th added product gets prices[i % 6], so the
			// seventh gets 0.99 again, shown as "$0.99", where the store supplies its own
			// localized price.
			Product[] all = builder.products.Select((d, i) => new Product(d, new ProductMetadata(prices[i % prices.Length]))).ToArray();
			Store store = new Store(listener, new ProductCollection(all));
			StandIn.Later(() =>
			{
				if (all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else listener.OnInitialized(store, store);
			});
		}

		internal static void Reset() { TestPaid = false; TestPurchases.Clear(); }

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; private set; }
			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				StandIn.Later(() =>
				{
					if (product == null || !products.all.Contains(product)) { listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable); return; }
					if (!TestPaid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled); return; }
					TestPurchases.Add(product.definition.id);
					Deliver(product);
				});
			}

			void Deliver(Product product)
			{
				product.transactionID = "T" + TestPurchases.Count;
				product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + product.definition.id + "\"}";
				// The Complete or Pending answer is ignored here; Unity IAP keeps a Pending
				// purchase open and delivers it again later.
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

			public void RestoreTransactions(Action<bool> callback)
			{
				StandIn.Later(() =>
				{
					// Re-delivers each non-consumable bought while TestPaid was set, as listed in
					// TestPurchases, then reports true; a restore never fails here.
					foreach (Product p in products.all.Where(p => p.definition.type == ProductType.NonConsumable && TestPurchases.Contains(p.definition.id)))
						Deliver(p);
					if (callback != null) callback(true);
				});
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
	}

	public class CrossPlatformValidator
	{
		readonly bool hasKey;
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { hasKey = googlePublicKey != null && googlePublicKey.Length > 0; }

		// Without a store key no signature can be checked, and the stand-in store signs nothing: every receipt is refused.
		public IPurchaseReceipt[] Validate(string unityIAPReceipt) { throw new IAPSecurityException(hasKey ? "Receipt signature not verified" : "No key to validate the receipt"); }
	}

	public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
	public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }
}
