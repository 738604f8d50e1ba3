// Stand-in for Unity IAP's product (UnityEngine.Purchasing.Product) as the billing stand-in hands it out.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductMetadata metadata { get; internal set; }

        public string transactionID { get; internal set; }
    }

    public class ProductMetadata
    {
        public string isoCurrencyCode { get; internal set; }

        public decimal localizedPrice { get; internal set; }
    }
}
