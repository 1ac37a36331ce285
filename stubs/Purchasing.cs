// Stands in for Unity IAP (namespace UnityEngine.Purchasing): the old listener API IAPManager uses.
// The store here never takes money: Initialize answers OnInitialized at once with the builder's
// products, InitiatePurchase answers OnPurchaseFailed (PaymentDeclined). Only a test's own call,
// UnityPurchasing.TestDeliver(productId), makes the store deliver a purchase via ProcessPurchase.
using System;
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
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly ProductType type;
        internal ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public bool availableToPurchase { get { return true; } }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> m_products = new List<Product>();
        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (var d in definitions) m_products.Add(new Product(d));
        }
        public Product WithID(string id)
        {
            return m_products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();
        StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance() { return s_instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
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

        // Tests only: the store reports a paid purchase of productId to the listener.
        public static void TestDeliver(string productId)
        {
            if (s_listener == null)
                throw new InvalidOperationException("UnityPurchasing.TestDeliver: the store was not initialised");
            Product product = s_controller.products.WithID(productId);
            if (product == null)
                throw new ArgumentException("UnityPurchasing.TestDeliver: no product " + productId);
            Engine.Print($"store: deliver {productId}");
            s_controller.pending.Add(productId);
            if (s_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
                s_controller.pending.Remove(productId);
        }

        internal static void Reset()
        {
            s_listener = null;
            s_controller = null;
        }

        class StoreController : IStoreController, IExtensionProvider
        {
            readonly ProductCollection m_products;
            internal readonly HashSet<string> pending = new HashSet<string>();
            internal StoreController(ProductCollection products) { m_products = products; }

            public ProductCollection products { get { return m_products; } }

            // The purchase sheet opens and the player does not pay.
            public void InitiatePurchase(Product product)
            {
                Engine.Print($"store: purchase {product?.definition.id}");
                if (this == s_controller && s_listener != null)
                    s_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public void ConfirmPendingPurchase(Product product)
            {
                if (product != null) pending.Remove(product.definition.id);
            }
        }
    }
}
