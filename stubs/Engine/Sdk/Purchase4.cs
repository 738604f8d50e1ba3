// Stand-in for JALNEDOR.Purchase4 billing: answers unpaid (calls failed) on the next frame unless a test has set ProductBuyer.AnswerPaid.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace JALNEDOR.Purchase4
{
    public interface IPurchase
    {
    }
}

namespace JALNEDOR.Purchase4.Android.Consumable
{
    public class ProductBuyer : IPurchase
    {
        /// <summary>Only a test may set this.</summary>
        public static bool AnswerPaid;

        private readonly string transactionId = Guid.NewGuid().ToString();

        public ProductBuyer(string generateId, string productId, Action<IPurchase> success, Action<IPurchase> failed)
        {
            bool paid = AnswerPaid;
            Debug.Log("ProductBuyer " + productId + " for " + generateId + ": " + (paid ? "paid" : "unpaid"));
            new GameObject("ProductBuyer").AddComponent<Answer>().Run = () => (paid ? success : failed)?.Invoke(this);
        }

        public Product GetProduct(string productId)
        {
            return new Product { transactionID = transactionId, metadata = new ProductMetadata { isoCurrencyCode = "JPY" } };
        }

        private class Answer : MonoBehaviour
        {
            public Action Run;

            private void Update()
            {
                Destroy(gameObject);
                Run();
            }
        }
    }
}
