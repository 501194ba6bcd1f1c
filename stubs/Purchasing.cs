// Stand-in for Unity IAP (UnityEngine.Purchasing): there is no store here. Initialising hands the
// listener a controller with the products the builder was given; every purchase answers unpaid,
// through OnPurchaseFailed. Only a test's own call to the listener's ProcessPurchase stands for a
// paid one. UnityEngine.Purchasing.Security holds nothing the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security { }

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum SamsungAppsMode { Production }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IStoreConfiguration { }
    public interface ISamsungAppsConfiguration : IStoreConfiguration { void SetMode(SamsungAppsMode mode); }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = storeSpecificId = id;
            this.type = type;
        }

        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition) => this.definition = definition;
        public ProductDefinition definition { get; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) => this.purchasedProduct = purchasedProduct;
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly Store store = new Store();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public T Configure<T>() where T : IStoreConfiguration => (T)(object)store;

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // Every product added is marked available to purchase, unlike the real store, where
            // availability comes from the store's product data.
            store.products.all.Add(new Product(new ProductDefinition(id, type)) { availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            builder.store.listener = listener;
            // Initialisation succeeds at once, inside this call, unlike Unity IAP, where
            // OnInitialized or OnInitializeFailed comes later and asynchronously.
            listener.OnInitialized(builder.store, builder.store);
        }
    }

    // The store: it takes no payment, and so has nothing to restore.
    internal class Store : IStoreController, IExtensionProvider, ISamsungAppsConfiguration, IAppleExtensions
    {
        internal IStoreListener listener;
        public ProductCollection products { get; } = new ProductCollection();
        public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
        public void SetMode(SamsungAppsMode mode) { }
        public void RestoreTransactions(Action<bool> callback) => callback(true);
    }
}
