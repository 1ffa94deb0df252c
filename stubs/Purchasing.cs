// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing): no store is reached. Initialize
// hands the listener a controller holding the products the builder added; a purchase answers unpaid
// unless a test's own call has set it paid; Apple's restore finds nothing to restore.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>A product's id in each store.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, string store) => ids.Add(new KeyValuePair<string, string>(id, store));

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(product => product.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = id;
            foreach (KeyValuePair<string, string> pair in storeIDs)
            {
                if (pair.Value == (Application.platform == RuntimePlatform.IPhonePlayer ? AppleAppStore.Name : GooglePlay.Name)) storeId = pair.Key;
            }
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = storeId, type = type }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool purchasesPaid;

        /// <summary>For tests only: makes the next purchases go through as paid.</summary>
        public static void SetPurchasesPaidForTest(bool paid) => purchasesPaid = paid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // Initialization succeeds at once, inside this call, and OnInitializeFailed is never
            // raised; Unity IAP reaches the store first and answers later.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                // Answers within the call with no store: ProcessPurchase when the test flag is
                // set, otherwise OnPurchaseFailed with PaymentDeclined; Unity IAP waits for the
                // store's reply.
                if (purchasesPaid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            /// <summary>
            /// Reports success without replaying any purchase, whereas Unity IAP's restore sends
            /// earlier purchases back through ProcessPurchase.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(true);
        }
    }
}
