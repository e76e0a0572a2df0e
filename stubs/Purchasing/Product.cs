// Stand-in for Unity IAP (Unity Purchasing): Product with its definition and store metadata, the product
// collection of the store controller, and PurchaseEventArgs. The stand-in has no store to ask for
// prices: every product is priced "$0.99" (0.99 USD) and titled with its id.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(string id, bool availableToPurchase)
        {
            definition = new ProductDefinition(id);
            metadata = new ProductMetadata("$0.99", 0.99m, "USD", id, "");
            this.availableToPurchase = availableToPurchase;
        }

        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; }

        public bool availableToPurchase { get; }

        public string receipt { get; internal set; }

        public string transactionID { get; internal set; }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string localizedPriceString, decimal localizedPrice, string isoCurrencyCode, string localizedTitle, string localizedDescription)
        {
            this.localizedPriceString = localizedPriceString;
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
            this.localizedTitle = localizedTitle;
            this.localizedDescription = localizedDescription;
        }

        public string localizedPriceString { get; }

        public decimal localizedPrice { get; }

        public string isoCurrencyCode { get; }

        public string localizedTitle { get; }

        public string localizedDescription { get; }
    }

    public class ProductCollection
    {
        private readonly Product[] mAll;

        internal ProductCollection(Product[] all)
        {
            mAll = all;
        }

        public Product[] all
        {
            get { return mAll; }
        }

        public Product WithID(string id)
        {
            foreach (Product product in mAll)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }
}
