// Stand-in for Unity IAP (billing): every product the game adds is available with a price; a purchase fails as not paid, unless a test sets UnityPurchasing.Paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }
	public enum PurchaseProcessingResult { Complete }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public class IDs : Dictionary<string, string> { }
	public class StandardPurchasingModule { public static StandardPurchasingModule Instance() => new StandardPurchasingModule(); }

	public class ProductDefinition { public string id, storeSpecificId; public ProductType type; }
	public class ProductMetadata { public string localizedTitle, localizedDescription, isoCurrencyCode = "USD", localizedPriceString = "$0.99"; public decimal localizedPrice = 0.99m; }
	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true;
		public string receipt, transactionID;
		public bool hasReceipt => receipt != null;
	}
	public class ProductCollection
	{
		public Product[] all;
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}
	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
		public PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}
	public interface IStoreController { ProductCollection products { get; } void InitiatePurchase(Product product); }
	public interface IExtensionProvider { T GetExtension<T>(); }
	public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
		/// <summary>
		/// The store ID map is ignored, so storeSpecificId always equals id; Unity IAP uses the ID
		/// listed for the current store.
		/// </summary>
		public void AddProduct(string id, ProductType type, IDs storeIDs) => products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type }, metadata = new ProductMetadata { localizedTitle = id, localizedDescription = id } });
	}

	public static class UnityPurchasing
	{
		public static bool Paid;
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = new ProductCollection { all = builder.products.ToArray() } };
			// OnInitialized runs before Initialize returns, whereas Unity IAP reports
			// initialization later, once the store answers.
			listener.OnInitialized(store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		public IStoreListener listener;
		public ProductCollection products { get; set; }
		public T GetExtension<T>() => (T)(object)this;
		public void RestoreTransactions(Action<bool> callback) => callback(true);
		public void InitiatePurchase(Product product)
		{
			if (!UnityPurchasing.Paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
			product.receipt = "receipt:" + product.definition.id;
			product.transactionID = "transaction:" + product.definition.id;
			// ProcessPurchase runs inside InitiatePurchase, whereas Unity IAP calls back after the
			// store completes the purchase.
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
