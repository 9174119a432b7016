// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service. It is a stand-in: its store
// has no prices of its own and takes no payment. Initialize answers OnInitialized with the products
// that the builder added; a purchase answers OnPurchaseFailed, unless a test has called
// StandInStore.PayNextPurchase(): that one purchase is paid and ProcessPurchase gets the product with
// a receipt (JSON with Store, TransactionID and Payload).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        UserCancelled,
        ProductUnavailable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        private readonly string productId;

        internal ProductMetadata(string productId)
        {
            this.productId = productId;
        }

        // Empty unless a test has set a price through StandInStore.SetPrice.
        public string localizedPriceString
        {
            get { return StandInStore.PriceOf(productId); }
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id);
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(IEnumerable<Product> products)
        {
            this.products = products.ToArray();
        }

        public Product[] all
        {
            get { return products.ToArray(); }
        }

        public Product WithID(string id)
        {
            return products.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore.Controller controller = new StandInStore.Controller(listener, builder.definitions);
            Debug.Log("UnityPurchasing: initialized with " + builder.definitions.Count + " products");
            // OnInitialized is called before Initialize returns in this stub, unlike Unity IAP,
            // which answers only after the store has replied, on a later frame.
            listener.OnInitialized(controller, controller);
        }
    }

    // Stand-in only: what a test does in place of the player at the payment screen.
    public static class StandInStore
    {
        public const string StoreName = "StandInStore";

        private static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        private static bool payNext;

        // The reason an unpaid purchase fails with.
        public static PurchaseFailureReason UnpaidReason = PurchaseFailureReason.PaymentDeclined;

        // Makes only the next purchase paid.
        public static void PayNextPurchase()
        {
            payNext = true;
        }

        public static void SetPrice(string productId, string localizedPriceString)
        {
            prices[productId] = localizedPriceString;
        }

        public static void Reset()
        {
            payNext = false;
            prices.Clear();
            UnpaidReason = PurchaseFailureReason.PaymentDeclined;
        }

        internal static string PriceOf(string productId)
        {
            string price;
            return prices.TryGetValue(productId, out price) ? price : string.Empty;
        }

        internal class Controller : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; private set; }

            public Controller(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
            {
                this.listener = listener;
                products = new ProductCollection(definitions.Select(d => new Product(d)));
            }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null)
                {
                    Debug.Log("UnityPurchasing: unable to purchase unknown product " + productId);
                }
                InitiatePurchase(product);
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    Debug.Log("UnityPurchasing: trying to purchase a null product");
                    return;
                }
                if (!products.all.Contains(product) || !product.availableToPurchase)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                bool paid = payNext;
                payNext = false;
                if (!paid)
                {
                    Debug.Log("UnityPurchasing: " + product.definition.id + " not paid (" + UnpaidReason + ")");
                    listener.OnPurchaseFailed(product, UnpaidReason);
                    return;
                }
                string transactionId = Guid.NewGuid().ToString("N");
                string payload = JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    { "productId", product.definition.storeSpecificId },
                    { "transactionId", transactionId },
                    { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }
                });
                product.transactionID = transactionId;
                product.receipt = JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    { "Store", StoreName },
                    { "TransactionID", transactionId },
                    { "Payload", payload }
                });
                Debug.Log("UnityPurchasing: " + product.definition.id + " paid, transaction " + transactionId);
                // The PurchaseProcessingResult that ProcessPurchase returns is ignored in this
                // stub. Unity IAP keeps a purchase pending until Complete is returned or the
                // purchase is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
