// Stand-in for Unity IAP billing (UnityEngine.Purchasing). No store is reached: every purchase
// answers unpaid, so the purchase-failed listener runs; only a test's own call to PayNextPurchase
// makes the next purchase paid, and then the purchase-complete listener gets the Product.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
        public Product(string id) { definition = new ProductDefinition { id = id }; }
    }

    public static class Billing
    {
        static bool paidNext;

        public static void PayNextPurchase() { paidNext = true; }

        // Asks the store for the product; true only when the purchase was paid.
        public static bool Purchase(string productId)
        {
            bool paid = paidNext;
            paidNext = false;
            PlayerReport.Add("purchase " + productId + (paid ? " paid" : " unpaid"));
            return paid;
        }
    }
}
