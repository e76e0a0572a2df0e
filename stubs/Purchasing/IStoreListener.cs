// Stand-in for Unity IAP (Unity Purchasing): the listener the game implements, the store controller and
// Apple extensions it is handed, and the result and reason enums.
using System;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IAppleExtensions
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }
}
