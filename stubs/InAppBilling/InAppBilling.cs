// Stand-in for Plugin.InAppBilling, the store: it knows the prices of its catalogue and takes no
// payment, so a purchase never succeeds and nothing is owned. Only a test's own call to
// InAppBillingImplementation.PayForTests makes it answer paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        InAppPurchase,
        InAppPurchaseConsumable,
        Subscription
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Failed
    }

    public enum PurchaseError
    {
        AppStoreUnavailable,
        BillingUnavailable,
        GeneralError,
        InvalidProduct,
        ItemAlreadyOwned,
        ItemNotOwned,
        ItemUnavailable,
        PaymentInvalid,
        PaymentNotAllowed,
        ProductRequestFailed,
        UserCancelled,
        ServiceUnavailable
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error) : base($"The store answered {error}.")
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
        public long MicrosPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public string TransactionIdentifier { get; set; }
        public DateTime TransactionDateUtc { get; set; }
        public PurchaseState State { get; set; }
    }

    public static class CrossInAppBilling
    {
        public static InAppBillingImplementation Current { get; } = new InAppBillingImplementation();
    }

    public class InAppBillingImplementation
    {
        static readonly Dictionary<string, decimal> catalogue = new Dictionary<string, decimal>
        {
            ["ai_1_week"] = 1.99m,
            ["ai_1_month"] = 5.49m,
            ["ai_1_year"] = 24.99m,
        };

        readonly List<InAppBillingPurchase> owned = new List<InAppBillingPurchase>();
        bool paid;

        /// <summary>
        /// For tests only: from now on purchases are paid (or again not).
        /// </summary>
        public void PayForTests(bool pays)
        {
            paid = pays;
        }

        /// <summary>
        /// This always reports a connection without reaching a store. The plugin can answer false
        /// when billing is unavailable.
        /// </summary>
        public Task<bool> ConnectAsync(bool enablePendingPurchases)
        {
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Prices come from the fixed catalogue as dollars with two decimals, not in the store's
        /// local currency.
        /// </summary>
        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            var products = productIds.Where(catalogue.ContainsKey).Select(id => new InAppBillingProduct
            {
                ProductId = id,
                LocalizedPrice = $"{catalogue[id]:0.00} $",
                MicrosPrice = (long)(catalogue[id] * 1000000),
            });
            return Task.FromResult(products.ToList().AsEnumerable());
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId, string obfuscatedProfileId, string subOfferToken)
        {
            if (!catalogue.ContainsKey(productId))
                throw new InAppBillingPurchaseException(PurchaseError.InvalidProduct);
            // Where the plugin would open the store's payment sheet, this throws PaymentNotAllowed
            // until PayForTests(true) is called.
            if (!paid)
            {
                Console.WriteLine($"Store: {productId} costs {catalogue[productId]:0.00} $; no payment was made.");
                throw new InAppBillingPurchaseException(PurchaseError.PaymentNotAllowed);
            }
            var purchase = new InAppBillingPurchase
            {
                ProductId = productId,
                TransactionIdentifier = Guid.NewGuid().ToString(),
                TransactionDateUtc = DateTime.UtcNow,
                State = PurchaseState.Purchased,
            };
            owned.Add(purchase);
            Console.WriteLine($"Store: {productId} bought.");
            return Task.FromResult(purchase);
        }

        public Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier)
        {
            return Task.FromResult(owned.Any(purchase => transactionIdentifier.Contains(purchase.TransactionIdentifier)));
        }

        /// <summary>
        /// itemType is ignored: every purchase made through this instance comes back, whatever its
        /// kind.
        /// </summary>
        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            return Task.FromResult(owned.ToList().AsEnumerable());
        }
    }
}
