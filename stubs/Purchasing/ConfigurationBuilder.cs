// Stand-in for Unity IAP (Unity Purchasing): StandardPurchasingModule, ConfigurationBuilder (the products
// to sell, handed to UnityPurchasing.Initialize), ProductType and IAppleConfiguration. There is no Apple
// store here: the App Store receipt (IAppleConfiguration.appReceipt) is null.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule sInstance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return sInstance;
        }
    }

    public interface IAppleConfiguration
    {
        string appReceipt { get; }
    }

    public class ConfigurationBuilder
    {
        private readonly List<string> mProductIds = new List<string>();

        private ConfigurationBuilder()
        {
        }

        internal IEnumerable<string> ProductIds
        {
            get { return mProductIds; }
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!mProductIds.Contains(id))
            {
                mProductIds.Add(id);
            }
            return this;
        }

        public T Configure<T>()
        {
            if (new AppleConfiguration() is T configuration)
            {
                return configuration;
            }
            throw new NotSupportedException("Unity IAP stand-in: no store configuration " + typeof(T).Name);
        }

        private sealed class AppleConfiguration : IAppleConfiguration
        {
            public string appReceipt
            {
                get { return null; }
            }
        }
    }
}
