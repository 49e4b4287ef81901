/*
 * Sells and restores three store subscriptions (week, month, year) through the cross-platform
 * in-app billing plugin and records access as a local expiry time in PreferencesHelper. Each store
 * call opens a billing connection and closes it in a finally block. A successful purchase or a
 * restore writes SubscriptionDateEnd, which PurchaseExist compares with the current UTC time, then
 * sends the "UpdatePurchase" message to its subscribers. RestoreAll depends on LoadPurchased
 * filling the cached purchase list that WasItemPurchased searches, while GetSubscriptionPrices
 * keeps its own product cache for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Xamarin.Forms;


namespace ArtImageGenerator.Common
{
    public static class PurchaseManager
    {
        /// <summary>
        /// Passed by BuySubsciption as the payload argument of PurchaseSubscription.
        /// </summary>
        const string PurchasePayload = "WallpaperPayload";

        //product
        const string subscriptionWeek = "ai_1_week";
        const string subscriptionMonth = "ai_1_month";
        const string subscriptionYear = "ai_1_year";

        /// <summary>
        /// Product info for the three subscriptions; fetched once by GetSubscriptionPrices and
        /// reused after that.
        /// </summary>
        static List<InAppBillingProduct> _subscription;
        /// <summary>
        /// Subscription purchases from the last successful LoadPurchased, newest first; null before
        /// any load, so WasItemPurchased then finds nothing.
        /// </summary>
        static List<InAppBillingPurchase> _lastPurchases;

        static void ReportRevenue(double price)
        {
        }


        /// <summary>
        /// True only while the stored end time is strictly later than now in UTC, so an end time
        /// equal to now already counts as expired.
        /// </summary>
        public static bool PurchaseExist
        {
            get
            {
                return PreferencesHelper.SubscriptionDateEnd > DateTime.UtcNow;

            }
        }

        /// <summary>
        /// On the Purchased state the expiry is set from the store's transaction time: year adds
        /// 368 days, month 33 and week 7, so a month bought at time T stays active until T plus 33
        /// days. Any other id that reaches Purchased leaves the expiry unchanged but still reports
        /// success. A null result or any other state returns false without touching preferences.
        /// </summary>
        public async static Task<bool> BuySubsciption(string subscriptionName)
        {

            var p = await PurchaseSubscription(subscriptionName, PurchasePayload);

            if (p != null && p.State == PurchaseState.Purchased)
            {
                if (subscriptionName == subscriptionYear)
                {
                    PreferencesHelper.SubscriptionDateEnd = p.TransactionDateUtc.AddDays(365).AddDays(3);
                }
                else if (subscriptionName == subscriptionMonth)
                {
                    PreferencesHelper.SubscriptionDateEnd = p.TransactionDateUtc.AddDays(30).AddDays(3);
                }
                else if (subscriptionName == subscriptionWeek)
                {
                    PreferencesHelper.SubscriptionDateEnd = p.TransactionDateUtc.AddDays(7);
                }
                Consts.TrackEvent("buy_success");

                MessagingCenter.Send(new object(), "UpdatePurchase");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Connects, starts a subscription purchase and, when the store reports Purchased, sets
        /// UserBuyAny and finalizes the transaction. The purchase is returned in whatever state the
        /// store gave, so callers check State themselves. A failed connection or any exception
        /// yields null, with billing errors first passed to PurchaseErorrLog; the finally block
        /// disconnects in every case, including the early return.
        /// </summary>
        public async static Task<InAppBillingPurchase> PurchaseSubscription(string productId, string payload)
        {
            var billing = CrossInAppBilling.Current;

            try
            {

                var connected = await billing.ConnectAsync(true);

                if (!connected)
                {
                    //we are offline or can't connect, abort
                    return null;
                }

                //try to purchase item
                var purchase = await billing.PurchaseAsync(productId, ItemType.Subscription, null, null, null);

                if (purchase != null)
                {
                    var state = purchase.State;

                    if (state == PurchaseState.Purchased)
                    {
                        PreferencesHelper.UserBuyAny = true;
                        await CrossInAppBilling.Current.FinalizePurchaseAsync(purchase.TransactionIdentifier);
                    }
                }

                return purchase;
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                PurchaseErorrLog(purchaseEx);

                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                //Always disconnect from the billing service when finished
                await billing.DisconnectAsync();
            }

        }


        /// <summary>
        /// Each tier wrapper adds its own tracking event on top of the "buy_success" event that
        /// BuySubsciption already sends.
        /// </summary>
        public async static Task<bool> BuyWeekSubsciption()
        {
            bool x = await BuySubsciption(subscriptionWeek);
            if (x)
            {
                Consts.TrackEvent("buy_low");
            }

            return x;
        }

        public async static Task<bool> BuyMonthSubsciption()
        {
            bool x = await BuySubsciption(subscriptionMonth);
            if (x)
            {
                Consts.TrackEvent("buy_middle");
            }

            return x;
        }

        public async static Task<bool> BuyYearSubsciption()
        {
            bool x = await BuySubsciption(subscriptionYear);
            if (x)
            {
                Consts.TrackEvent("buy_high");
            }

            return x;
        }

        /// <summary>
        /// Rebuilds the expiry from the store's purchase history. The checks run year, month, week,
        /// and each applies only while no active expiry exists, so an expiry already in the future
        /// is kept and otherwise the first tier whose latest transaction plus its length is still
        /// ahead wins. For example, a year bought 400 days ago ends 35 days in the past, so the
        /// month and week checks still run.
        /// </summary>
        public async static Task RestoreAll()
        {
            await LoadPurchased();

            var week = WasItemPurchased(subscriptionWeek);
            var month = WasItemPurchased(subscriptionMonth);
            var year = WasItemPurchased(subscriptionYear);

            if (year != null && !PurchaseExist)
            {
                PreferencesHelper.SubscriptionDateEnd = year.TransactionDateUtc.AddDays(365);
            }
            if (month != null && !PurchaseExist)
            {
                PreferencesHelper.SubscriptionDateEnd = month.TransactionDateUtc.AddDays(30);
            }
            if (week != null && !PurchaseExist)
            {
                PreferencesHelper.SubscriptionDateEnd = week.TransactionDateUtc.AddDays(7);
            }

            // With no future end time found, the expiry is set to now, which PurchaseExist treats
            // as expired because it needs a strictly later time.
            if (!PurchaseExist)
            {
                PreferencesHelper.SubscriptionDateEnd = DateTime.UtcNow;
            }

            MessagingCenter.Send(new object(), "UpdatePurchase");
        }


        /// <summary>
        /// Same connect, purchase and disconnect flow as PurchaseSubscription but for a consumable
        /// item; it does not set UserBuyAny, and it returns the purchase in any state, or null on
        /// failure.
        /// </summary>
        public async static Task<InAppBillingPurchase> PurchaseItem(string productId, string payload)
        {
            var billing = CrossInAppBilling.Current;

            try
            {

                var connected = await billing.ConnectAsync(true);

                if (!connected)
                {
                    //we are offline or can't connect, abort
                    return null;
                }

                //try to purchase item
                var purchase = await billing.PurchaseAsync(productId, ItemType.InAppPurchaseConsumable, null, null, null);

                //consume the item so the user can purchase it again
                if (purchase != null && purchase.State == PurchaseState.Purchased && Device.RuntimePlatform == Device.Android)
                {
                    await billing.FinalizePurchaseAsync(purchase.TransactionIdentifier);
                }

                return purchase;
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                PurchaseErorrLog(purchaseEx);

                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                //Always disconnect from the billing service when finished
                await billing.DisconnectAsync();
            }

        }


        static void PurchaseErorrLog(InAppBillingPurchaseException purchaseEx)
        {
            switch (purchaseEx.PurchaseError)
            {
                case PurchaseError.AppStoreUnavailable:
                    break;
                case PurchaseError.BillingUnavailable:
                    break;
                case PurchaseError.GeneralError:
                    break;
                case PurchaseError.InvalidProduct:
                    break;
                case PurchaseError.ItemAlreadyOwned:
                    break;
                case PurchaseError.ItemNotOwned:
                    break;
                case PurchaseError.ItemUnavailable:
                    break;
                case PurchaseError.PaymentInvalid:
                    break;
                case PurchaseError.PaymentNotAllowed:
                    break;
                case PurchaseError.ProductRequestFailed:
                    break;
                case PurchaseError.UserCancelled:
                    break;
                case PurchaseError.ServiceUnavailable:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the localized price strings of the three subscriptions, cheapest first by their
        /// micro-unit price. The store is queried only while the cache is null; later calls reuse
        /// the cached products without connecting.
        /// </summary>
        public async static Task<List<string>> GetSubscriptionPrices()
        {
            
            if (_subscription == null)
            {
                var billing = CrossInAppBilling.Current;
                await billing.ConnectAsync(true);

                var c = (await billing.GetProductInfoAsync(ItemType.Subscription, new[] { subscriptionWeek, subscriptionMonth, subscriptionYear })).ToList();

                _subscription = c;

                await billing.DisconnectAsync();
            }

           return _subscription.OrderBy(x => x.MicrosPrice).Select(x => x.LocalizedPrice).ToList();

        }

        /// <summary>
        /// Returns the first cached purchase with this product id; because LoadPurchased sorts
        /// newest first, that is the latest transaction for the product. Null when nothing is
        /// loaded or nothing matches.
        /// </summary>
        public static InAppBillingPurchase WasItemPurchased(string productId)
        {
            if (_lastPurchases != null)
            {
                return _lastPurchases.FirstOrDefault(p => p.ProductId == productId);
            }
            return null;
        }

        /// <summary>
        /// Replaces the cached subscription purchases with the store's current list, newest
        /// transaction first. On a failed connection, a null result or an exception, the earlier
        /// cache stays as it was.
        /// </summary>
        public async static Task LoadPurchased()
        {
            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync(true);

                if (!connected)
                {
                    return;
                }

                var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription);

                if (purchases != null)
                {
                    _lastPurchases = purchases.OrderByDescending(x => x.TransactionDateUtc).ToList();
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {

                PurchaseErorrLog(purchaseEx);

            }
            catch (Exception)
            {

            }
            finally
            {
                await billing.DisconnectAsync();
            }

        }


    }
}
