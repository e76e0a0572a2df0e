// Stand-in for Unity IAP (Unity Purchasing): UnityPurchasing.Initialize and the store controller it hands
// the listener. Billing answers unpaid. Initialize calls the listener's OnInitialized in the next frame
// with a controller listing the products the builder was given (available, priced "$0.99" USD, no receipt),
// or OnInitializeFailed(NoProductsAvailable) when it was given none. InitiatePurchase never takes money:
// in the next frame the listener's OnPurchaseFailed gets the product and PaymentDeclined
// (ProductUnavailable for an id that isn't listed). Only the tests can switch it to paid (Paid, internal):
// then ProcessPurchase gets the product with a Google Play receipt in Unity IAP's JSON shape
// ({"Store","TransactionID","Payload"}, the payload holding "json" with the purchaseToken, and "signature").
// Callbacks run on the engine's main thread (Engine.Post).
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Set only by the tests: purchases are paid for and go to ProcessPurchase.
        internal static bool Paid;

        private static int sTransactions;

        // JSON text with quotes escaped as \" rather than \u0022: plain to read on the console.
        private static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (string id in builder.ProductIds)
            {
                products.Add(new Product(id, true));
            }
            Log("initialize with " + products.Count + " product(s): " + string.Join(", ", builder.ProductIds));
            if (products.Count == 0)
            {
                Engine.Post(() => listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable));
                return;
            }
            var controller = new StoreController(listener, new ProductCollection(products.ToArray()));
            Engine.Post(() => listener.OnInitialized(controller, new ExtensionProvider()));
        }

        internal static void Purchase(IStoreListener listener, Product product)
        {
            bool paid = Paid && product.availableToPurchase;
            Log("purchase of " + product.definition.id + (paid ? ": paid" : ": not paid"));
            Engine.Post(() =>
            {
                if (!paid)
                {
                    var reason = product.availableToPurchase ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable;
                    Log("purchase of " + product.definition.id + " failed: " + reason);
                    listener.OnPurchaseFailed(product, reason);
                    return;
                }
                int number = ++sTransactions;
                string transactionId = "standin-order-" + number;
                product.transactionID = transactionId;
                product.receipt = Receipt(product.definition.id, transactionId, "standin-token-" + number);
                PurchaseProcessingResult result = listener.ProcessPurchase(new PurchaseEventArgs(product));
                Log("purchase of " + product.definition.id + " processed: " + result);
            });
        }

        private static string Receipt(string productId, string transactionId, string purchaseToken)
        {
            string json = JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "orderId", transactionId },
                { "productId", productId },
                { "purchaseToken", purchaseToken },
            }, sJson);
            string payload = JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "json", json },
                { "signature", "" },
            }, sJson);
            return JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "Store", "GooglePlay" },
                { "TransactionID", transactionId },
                { "Payload", payload },
            }, sJson);
        }

        internal static void Log(string text)
        {
            Console.WriteLine("[Unity IAP] " + text);
        }

        private sealed class StoreController : IStoreController
        {
            private readonly IStoreListener mListener;
            private readonly ProductCollection mProducts;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                mListener = listener;
                mProducts = products;
            }

            public ProductCollection products
            {
                get { return mProducts; }
            }

            public void InitiatePurchase(string productId)
            {
                Product product = mProducts.WithID(productId) ?? new Product(productId, false);
                Purchase(mListener, product);
            }
        }

        private sealed class ExtensionProvider : IExtensionProvider
        {
            private readonly AppleExtensions mApple = new AppleExtensions();

            public T GetExtension<T>()
            {
                if (mApple is T extension)
                {
                    return extension;
                }
                throw new NotSupportedException("Unity IAP stand-in: no store extension " + typeof(T).Name);
            }
        }

        // Nothing is bought on an Apple store here, so no purchase is ever deferred.
        private sealed class AppleExtensions : IAppleExtensions
        {
            public void RegisterPurchaseDeferredListener(Action<Product> callback)
            {
            }
        }
    }
}
