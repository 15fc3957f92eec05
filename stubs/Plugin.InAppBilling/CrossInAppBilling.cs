// Stand-in for Plugin.InAppBilling: an app store that answers unpaid. It connects, a purchase comes
// back null and the store owns nothing; only a test's own call, through ForSale or Owned, makes it
// sell or own a product.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        InAppPurchase
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public string State { get; set; }
    }

    public static class CrossInAppBilling
    {
        public static InAppBillingImplementation Current { get; } = new InAppBillingImplementation();
    }

    public class InAppBillingImplementation
    {
        /// <summary>
        /// For tests only: the products a purchase succeeds for.
        /// </summary>
        public HashSet<string> ForSale { get; } = new HashSet<string>();

        /// <summary>
        /// For tests only: what the store owns; a successful purchase adds to it.
        /// </summary>
        public List<InAppBillingPurchase> Owned { get; } = new List<InAppBillingPurchase>();

        public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null)
        {
            if (!ForSale.Contains(productId))
                return Task.FromResult<InAppBillingPurchase>(null);
            var purchase = new InAppBillingPurchase
            {
                Id = (Owned.Count + 1).ToString(),
                ProductId = productId,
                PurchaseToken = System.Guid.NewGuid().ToString(),
                State = "Purchased"
            };
            Owned.Add(purchase);
            return Task.FromResult(purchase);
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
            Task.FromResult<IEnumerable<InAppBillingPurchase>>(Owned.ToList());

        public Task DisconnectAsync() => Task.CompletedTask;
    }
}
