// Stand-in for Unity IAP (UnityEngine.Purchasing). The store always answers unpaid: Initialize succeeds
// with the configured products, but InitiatePurchase only prints that the purchase was not paid and calls
// no purchase callback. Apple restore answers false. Only tests may set UnityPurchasing.TestOnlyPaid,
// which makes a purchase of a configured product reach ProcessPurchase as a paid store would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController { void InitiatePurchase(string productId); }
    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; private set; }
        public string receipt { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored, unlike Unity, which uses them to choose the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public abstract class UnityPurchasing
    {
        /// Test-only switch: when true a purchase is paid and reaches ProcessPurchase. The game never sets it.
        public static bool TestOnlyPaid;

        static readonly List<string> transactionLog = new List<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized runs synchronously inside this call, before Initialize returns, unlike
            // Unity IAP, which reports later and asynchronously once the store has answered.
            Store store = new Store(listener, builder.products);
            listener.OnInitialized(store, store);
        }

        public static void ClearTransactionLog() { transactionLog.Clear(); }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            readonly List<ProductDefinition> products;

            public Store(IStoreListener listener, List<ProductDefinition> products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(string productId)
            {
                ProductDefinition definition = products.Find(d => d.id == productId);
                if (definition == null || !TestOnlyPaid)
                {
                    Debug.Log("IAP purchase " + productId + ": not paid");
                    return;
                }
                Product product = new Product(definition);
                string transaction = Guid.NewGuid().ToString("N");
                transactionLog.Add(transaction);
                product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + transaction + "\",\"Payload\":\"\"}";
                // The PurchaseProcessingResult that is returned is ignored, so a Pending purchase
                // is never delivered again. Unity IAP redelivers it until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension { return this is T ext ? ext : default(T); }

            public void RestoreTransactions(Action<bool> callback) { callback(false); }
        }
    }
}
