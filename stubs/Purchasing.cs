// Stand-in for Unity IAP (UnityEngine.Purchasing, the IStoreListener API). No store is reached:
// set-up succeeds, a purchase asked for is answered unpaid, nothing is ever bought unless a test's
// own call reports a purchase, and the Apple restore answers false.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule { }
    public abstract class AbstractPurchasingModule : IPurchasingModule { }

    public class StandardPurchasingModule : AbstractPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public enum ProductType { NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

    public class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; }
        public string id { get; }
        /// <summary>
        /// In this stub the store-specific id is always the product id, while Unity IAP can hold a
        /// different id for each store.
        /// </summary>
        public string storeSpecificId { get { return id; } }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        /// <summary>
        /// The product type is ignored here, unlike Unity IAP, whose product definitions keep it.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreController { void InitiatePurchase(string productId); }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public abstract class UnityPurchasing
    {
        internal static StoreStandIn Store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store = new StoreStandIn { listener = listener, products = builder.products };
            // In this stub OnInitialized runs before Initialize returns, while Unity IAP calls it
            // later, once the store has answered.
            listener.OnInitialized(Store, Store);
        }
    }

    /// <summary>The store: it holds the products and reports a purchase only when a test asks.</summary>
    internal class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener listener;
        internal List<ProductDefinition> products;

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        public void RestoreTransactions(Action<bool> callback) { callback(false); }

        // Nothing is paid here: a product the store holds is declined, any other is unavailable.
        public void InitiatePurchase(string productId)
        {
            ProductDefinition definition = products.Find(p => p.id == productId);
            listener.OnPurchaseFailed(new Product(definition ?? new ProductDefinition(productId)),
                definition == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
        }

        internal PurchaseProcessingResult ReportPurchase(string id)
        {
            return listener.ProcessPurchase(new PurchaseEventArgs(new Product(products.Find(p => p.id == id))));
        }
    }
}
