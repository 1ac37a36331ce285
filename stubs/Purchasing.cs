// Stands in for Unity IAP (namespace UnityEngine.Purchasing): the old listener API IAPManager uses.
// The store here never takes money: Initialize answers OnInitialized at once with the builder's
// products, InitiatePurchase answers OnPurchaseFailed (PaymentDeclined), so no purchase is ever
// delivered and nothing is ever pending.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    // No member: this store never fails to initialise.
    public enum InitializationFailureReason { }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        /// <summary>
        /// Unity IAP's IStoreListener also declares OnInitializeFailed and ProcessPurchase; this
        /// stub asks only for these two methods.
        /// </summary>
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public readonly string id;
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        /// <summary>
        /// Always true here, whereas in Unity IAP it depends on whether the store returned metadata
        /// for the product.
        /// </summary>
        public bool availableToPurchase => true;
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> m_products = new List<Product>();
        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (var d in definitions) m_products.Add(new Product(d));
        }
        public Product WithID(string id) => m_products.Find(p => p.definition.id == id);
    }

    // Named by IAPManager.ProcessPurchase, which this store never calls.
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();
        StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance() => s_instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }
        /// <summary>
        /// The module argument is ignored here; Unity IAP uses it to choose and configure the
        /// store.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static IStoreListener s_listener;
        static StoreController s_controller;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            s_listener = listener;
            s_controller = new StoreController(new ProductCollection(builder.products));
            listener.OnInitialized(s_controller, s_controller);
        }

        internal static void Reset()
        {
            s_listener = null;
            s_controller = null;
        }

        class StoreController : IStoreController, IExtensionProvider
        {
            internal StoreController(ProductCollection products) { this.products = products; }

            public ProductCollection products { get; }

            // The purchase sheet opens and the player does not pay.
            public void InitiatePurchase(Product product)
            {
                Engine.Print($"store: purchase {product?.definition.id}");
                if (this == s_controller && s_listener != null)
                    s_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            /// <summary>
            /// Does nothing here, whereas Unity IAP would finish the pending transaction with the
            /// store.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}
