/*
 * Drives the whole app through Phone. Each test waits for text with Until, taps or types, and then
 * checks what the stubs printed, the screen, and the static settings and purchase state. A Phone
 * made with an earlier one's Device launches again on that device. The billing stub's paid flag
 * lives on the shared CrossInAppBilling.Current, so once set it stays for the rest of the process.
 */
using System;
using ArtImageGenerator.Common;
using Plugin.InAppBilling;
using Xunit;

namespace ArtImageGenerator.Tests
{
    public class AppTests
    {
        [Fact]
        public void StartShowsTheWelcomeFirstAndLaterTheTabsWithReviewAndOffer()
        {
            var phone = new Phone();
            phone.Until("Рисовать");
            Assert.Equal(1, PreferencesHelper.LaunchCount);
            Assert.Contains("LOADED", phone.Printed);
            Assert.Contains("onboarding_default_v4", phone.Analytics);
            PreferencesHelper.IsWelcomeEnd = true;

            // This second launch on the same device, with the welcome marked done, shows the
            // review question before the offer and the tabs.
            var second = new Phone(phone.Device);
            second.Until("Нравится приложение?");
            second.Type("1");
            Assert.Contains("Store: review asked", second.Printed);
            Assert.Equal(2, PreferencesHelper.LaunchCount);
            second.Until("Восстановить");
            second.Type("back");
            second.Until("Tabs: <AI Images>  Settings");
        }

        [Fact]
        public void WelcomeMovesOnChoosesAPlanAndClosesForGood()
        {
            var phone = new Phone();
            phone.Tap("Рисовать");
            phone.Tap("Обновить");
            phone.Tap("Поставить черновик");
            phone.Until("1.99 $ в неделю");
            phone.Tap("Подписка на неделю");
            Assert.Contains("▌ Подписка на неделю", phone.Screen);
            phone.Tap("Уточнить черновик");
            Assert.Contains("Store: ai_1_week costs 1.99 $; no payment was made.", phone.Printed);

            phone.Tap("image: close");
            phone.Until("Tabs: <AI Images>");
            // A fresh launch on this device must not show the welcome again.
            Assert.DoesNotContain("Рисовать", new Phone(phone.Device).Screen);
        }

        [Fact]
        public void OfferBuysTheMonthOnlyWhenTheStoreIsPaid()
        {
            var phone = Phone.WithTabs();
            phone.Tap("Buy Pro");
            phone.Until("5.49 $ в месяц");
            phone.Tap("Уточнить черновик");
            Assert.Contains("no payment was made", phone.Printed);
            Assert.False(PurchaseManager.PurchaseExist);

            // From here on the store stub answers paid, so the same tap now completes the month
            // purchase.
            CrossInAppBilling.Current.PayForTests(true);
            phone.Tap("Уточнить черновик");
            phone.Until("Поздравляем!");
            phone.Type("1");

            phone.Until("Pro Active");
            Assert.DoesNotContain("Восстановить", phone.Screen);
            // The window allows up to one minute between the app setting the end date and this
            // check.
            Assert.InRange(PreferencesHelper.SubscriptionDateEnd, DateTime.UtcNow.AddDays(33).AddMinutes(-1), DateTime.UtcNow.AddDays(33));
        }

        [Fact]
        public void SettingsShareTheAppAndMailTheDeveloper()
        {
            var phone = Phone.WithTabs();
            phone.Type("Settings");
            phone.Tap("Привет! Установи");
            phone.Tap("Напишите разработчику");

            Assert.Contains("Share sheet: text \"AI Art generator\" https://", phone.Printed);
            Assert.Contains("Email app: to developer@mail.example, subject \"AI Art\"", phone.Printed);
        }

        [Fact]
        public void AdsShowRewardedThenInterstitialAndNoneToBuyers()
        {
            var phone = new Phone();
            AdsManager.ShowAds();
            AdsManager.ShowAds();
            // Two calls show the rewarded ad first and the interstitial second.
            Assert.Matches("Ad: rewarded shown[\\s\\S]*Ad: interstitial shown", phone.Printed);

            PreferencesHelper.UserBuyAny = true;
            AdsManager.ShowAds();
            // Once the user has bought anything, nothing is printed after the last interstitial,
            // so the third call shows no ad.
            Assert.DoesNotMatch("interstitial shown[\\s\\S]*Ad:", phone.Printed);
        }
    }
}
