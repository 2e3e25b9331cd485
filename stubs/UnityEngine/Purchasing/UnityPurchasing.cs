// Stand-in for Unity IAP, UnityEngine.Purchasing (engine not served here): a store that never takes money.
// Initialize reports OnInitialized on the next frame; every purchase ends unpaid, with OnPurchaseFailed(PaymentDeclined)
// on the next frame. Only a test may make a purchase go through
// (StandInStore.Available = true and StandInStore.Receipt set): then it ends with ProcessPurchase carrying that receipt.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Initialize keeps the builder's product list in a Controller that serves as both controller
    /// and extensions, and InitiatePurchase looks the product up there and answers the listener
    /// through World.Later.
    /// </summary>
    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1,
        Subscription = 2
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable = 0,
        NoProductsAvailable = 1,
        AppNotKnown = 2
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable = 0,
        ExistingPurchasePending = 1,
        ProductUnavailable = 2,
        SignatureInvalid = 3,
        UserCancelled = 4,
        PaymentDeclined = 5,
        DuplicateTransaction = 6,
        Unknown = 7
    }

    public enum PurchaseProcessingResult
    {
        Complete = 0,
        Pending = 1
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        public string localizedPriceString { get; internal set; } = "";
        public string isoCurrencyCode { get; internal set; } = "";
    }

    public class Product
    {
        internal Product(string id, ProductType type)
        {
            definitionId = id;
            this.type = type;
            metadata = new ProductMetadata();
            // The title is the product id here, where Unity fills metadata from the store; price
            // and currency stay empty.
            metadata.localizedTitle = id;
        }

        internal string definitionId;
        internal ProductType type;

        public ProductMetadata metadata { get; private set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }

        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return s_Instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> m_Products = new List<Product>();

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (id != null) m_Products.Add(new Product(id, type));
            return this;
        }
    }

    // Not Unity's: the switch only a test sets.
    public static class StandInStore
    {
        public static bool Available;
        public static string Receipt;
    }

    public static class UnityPurchasing
    {
        sealed class Controller : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            internal List<Product> products;

            public void InitiatePurchase(string productId)
            {
                // An id that is not configured still gets a product and goes on, where Unity
                // reports ProductUnavailable.
                Product p = products.Find(x => x.definitionId == productId) ?? new Product(productId, ProductType.Consumable);
                IStoreListener l = listener;
                string receipt = StandInStore.Receipt;
                World.Later(() =>
                {
                    if (StandInStore.Available && !string.IsNullOrEmpty(receipt))
                    {
                        p.receipt = receipt;
                        p.transactionID = Guid.NewGuid().ToString("N");
                        l.ProcessPurchase(new PurchaseEventArgs(p));
                    }
                    else l.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
                });
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null) return;
            Controller c = new Controller();
            c.listener = listener;
            c.products = builder == null ? new List<Product>() : builder.m_Products;
            World.Later(() => listener.OnInitialized(c, c));
        }
    }
}
