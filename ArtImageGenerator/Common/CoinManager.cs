/*
 * Moves a user from the stored coin balance to a free 30-day subscription, records the grant in
 * preferences, notifies listeners via MessagingCenter and tells the user with an alert.
 */
using System;
using Xamarin.Forms;

namespace ArtImageGenerator.Common
{
    public class CoinManager
    {
        public static void ConvertToSubscription()
        {
            // The stored default is 5, so only balances of 6 or more convert; writing -1
            // afterwards keeps this check from passing again.
            if (PreferencesHelper.CoinCount > 5)
            {
                Consts.TrackEvent("convert_subscriptions");
                PreferencesHelper.SubscriptionDateEnd = DateTime.UtcNow.AddDays(30);
                PreferencesHelper.UserBuyAny = true;
                PreferencesHelper.CoinCount = -1;
                MessagingCenter.Send(new object(), "UpdatePurchase");

                Application.Current.MainPage.DisplayAlert("Important update", "We have removed coins and are now using a subscription model. We give you a 30-day subscription for free, for what you previously purchased coins. When your subscription is active you can create art and make upscale without limitation. If you have any questions or suggestions email me at developer@mail.example or go to settings - Contact the developer", "Ок");
            }
        }
    }
}
