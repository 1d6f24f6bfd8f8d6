// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with no payment behind it.
// Initialize hands the listener a controller whose products are the builder's; every purchase
// answers unpaid (OnPurchaseFailed with PaymentDeclined). Only a test's own call,
// UnityPurchasing.CompletePurchaseForTest, completes one through the listener's ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

    public class AppleAppStore { public const string Name = "AppleAppStore"; }
    public class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>The store module; this one has no store behind it.</summary>
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return s_instance; }
    }

    /// <summary>A product's id in each store: { id, storeName } entries.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> m_idByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
                m_idByStore[store] = id;
        }

        internal string IdFor(string store)
        {
            string id;
            return m_idByStore.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_idByStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>Adds a product; its store id is the one given for the running platform's store.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string store = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer
                ? AppleAppStore.Name : GooglePlay.Name;
            string storeId = storeIDs != null ? storeIDs.IdFor(store) : null;
            m_products.RemoveAll(p => p.id == id);
            m_products.Add(new ProductDefinition(id, string.IsNullOrEmpty(storeId) ? id : storeId, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    /// <summary>What a store tells of a product. There is no store catalog here: the title is the
    /// product id and there is no price text.</summary>
    public class ProductMetadata
    {
        public string localizedTitle { get; private set; }
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string title, string priceString)
        {
            localizedTitle = title;
            localizedPriceString = priceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id, string.Empty);
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] products) { all = products; }

        /// <summary>The product with this id or store id, or null.</summary>
        public Product WithID(string id)
        {
            foreach (Product p in all)
                if (p.definition.id == id || p.definition.storeSpecificId == id)
                    return p;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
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

    public static class UnityPurchasing
    {
        private static StoreController s_controller;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.m_products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            s_controller = new StoreController(listener, builder.m_products.ConvertAll(d => new Product(d)).ToArray());
            listener.OnInitialized(s_controller, s_controller);
        }

        /// <summary>Test only: completes a purchase of the product (its id or store id) through the
        /// listener of the last Initialize, as a paid store would. False when there is no such product.</summary>
        public static bool CompletePurchaseForTest(string productId)
        {
            Product product = s_controller != null ? s_controller.products.WithID(productId) : null;
            if (product == null)
                return false;
            Console.WriteLine("[IAP] purchase of " + product.definition.id + " completed (test)");
            s_controller.m_listener.ProcessPurchase(new PurchaseEventArgs(product));
            return true;
        }

        private class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal readonly IStoreListener m_listener;

            public ProductCollection products { get; private set; }

            public StoreController(IStoreListener listener, Product[] products)
            {
                m_listener = listener;
                this.products = new ProductCollection(products);
            }

            public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

            /// <summary>No payment is ever made here, so the purchase fails.</summary>
            public void InitiatePurchase(Product product)
            {
                if (product == null || !product.availableToPurchase)
                {
                    m_listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                Console.WriteLine("[IAP] purchase of " + product.definition.id + " declined: no payment");
                m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension { return this is T ext ? ext : default(T); }

            /// <summary>Nothing was ever bought, so there is nothing to restore.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                if (callback != null)
                    callback(false);
            }
        }
    }
}
