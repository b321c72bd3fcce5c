// A plain stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the products the caller registers and
// declines every purchase, unless a test has called StandardPurchasingModule.TestPaysNextPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum AppStore { NotSpecified, GooglePlay }
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable = 0, ProductUnavailable = 2, PaymentDeclined = 5 }
    public enum StoreSpecificPurchaseErrorCode { Unknown }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>Store-specific ids of a product: `new IDs { { id, GooglePlay.Name } }`.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) byStore[s] = id; }
        internal string For(string store) { return store != null && byStore.TryGetValue(store, out string id) ? id : null; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        internal static string paysNextWith;

        public static StandardPurchasingModule Instance() { return instance; }
        /// <summary>The store of this platform: none (the stand-in's own store).</summary>
        public AppStore appStore { get { return AppStore.NotSpecified; } }

        /// <summary>For tests only: the next InitiatePurchase succeeds (ProcessPurchase) with this receipt on the product.
        /// Null takes it back. It holds for one purchase.</summary>
        public static void TestPaysNextPurchase(string receipt) { paysNextWith = receipt; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }
        /// <summary>
        /// The module argument is ignored here, whereas Unity IAP configures its store from the
        /// modules passed.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // appStore is always NotSpecified, so an IDs entry for GooglePlay.Name is never picked
            // and storeSpecificId falls back to id. Unity IAP on a Google Play build takes the
            // GooglePlay id.
            string storeId = storeIDs?.For(StandardPurchasingModule.Instance().appStore.ToString()) ?? id;
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }
    }

    public class PayoutDefinition
    {
        public string typeString { get; internal set; } = "";
        public string subtype { get; internal set; } = "";
        public double quantity { get; internal set; }
        public string data { get; internal set; } = "";
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public bool enabled { get { return true; } }
        public IEnumerable<PayoutDefinition> payouts { get { return new PayoutDefinition[0]; } }
    }

    /// <summary>What the store tells of a product; the stand-in's store knows no prices.</summary>
    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        public string isoCurrencyCode { get; internal set; } = "";
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // The title is the product id here. In Unity IAP the metadata comes from the store.
            metadata = new ProductMetadata { localizedTitle = definition.id };
        }
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true here. In Unity IAP it follows whether the store offered the product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly Product[] products;
        internal ProductCollection(Product[] products) { this.products = products; }
        public Product[] all { get { return products; } }
        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public class PurchaseFailureDescription
    {
        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message) { this.productId = productId; this.reason = reason; this.message = message; }
        public string productId { get; private set; }
        public PurchaseFailureReason reason { get; private set; }
        public string message { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IGooglePlayStoreExtensions : IStoreExtension { }
    public interface ITransactionHistoryExtensions : IStoreExtension
    {
        PurchaseFailureDescription GetLastPurchaseFailureDescription();
        StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode();
    }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public static class UnityPurchasing
    {
        /// <summary>Initialises on the next engine frame: OnInitialized with the builder's products, or OnInitializeFailed if there are none.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products.Select(d => new Product(d)).ToArray());
            Engine.RunOnMainThread(() =>
            {
                if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }
    }

    /// <summary>The billing service: it answers each purchase on the next engine frame.</summary>
    internal sealed class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions, ITransactionHistoryExtensions
    {
        readonly IStoreListener listener;
        readonly List<Product> pending = new List<Product>();
        PurchaseFailureDescription lastFailure;
        static int transactions;

        internal Store(IStoreListener listener, Product[] products) { this.listener = listener; this.products = new ProductCollection(products); }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product, string payload)
        {
            if (product == null) { Debug.LogError("Trying to purchase null Product"); return; }
            string receipt = StandardPurchasingModule.paysNextWith;
            StandardPurchasingModule.paysNextWith = null;
            Engine.RunOnMainThread(() =>
            {
                if (receipt == null)
                {
                    lastFailure = new PurchaseFailureDescription(product.definition.id, PurchaseFailureReason.PaymentDeclined, "The payment was declined.");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                // The receipt is the exact string given to TestPaysNextPurchase. Unity IAP's
                // receipts are JSON with Store, TransactionID and Payload fields.
                product.receipt = receipt;
                // Ids run T1, T2 and so on across every Store of the process, through the static
                // counter.
                product.transactionID = "T" + (++transactions);
                // A Pending product only waits in this list until ConfirmPendingPurchase and is
                // never delivered again. Unity IAP redelivers unconfirmed purchases on a later
                // initialisation.
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending) pending.Add(product);
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (product == null) { Debug.LogError("Unable to confirm purchase with null Product"); return; }
            pending.Remove(product);
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }
        public PurchaseFailureDescription GetLastPurchaseFailureDescription() { return lastFailure; }
        /// <summary>
        /// Always Unknown here, whatever failed.
        /// </summary>
        public StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode() { return StoreSpecificPurchaseErrorCode.Unknown; }
    }
}
