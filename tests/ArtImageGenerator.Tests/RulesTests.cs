/*
 * Checks single rules of the app: monthly price parsing, the row order and processing filter of
 * DataService, the term a restored year purchase gives, and the turning of coins into Pro time.
 * Tests that need app preferences start a Phone first.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtImageGenerator.Common;
using ArtImageGenerator.Models;
using ArtImageGenerator.Services;
using Xunit;

namespace ArtImageGenerator.Tests
{
    public class RulesTests
    {
        [Fact]
        public void ParseCurrencyGivesTheMonthlyPriceInEitherLayout()
        {
            // 24.99 / 12 is 2.0825, shown as 2.08 with the currency kept after the number.
            Assert.Equal("2.08 $", Utils.ParseCurrency("24.99 $"));
            // The thousands separator is read, and 1199.88 / 12 gives 99.99, with the code kept in
            // front.
            Assert.Equal("USD 99.99", Utils.ParseCurrency("USD 1,199.88"));
        }

        [Fact]
        public async Task DataServiceListsNewestFirstAndFindsOnlyProcessing()
        {
            var home = Path.Combine(Path.GetTempPath(), "art-data-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            // HOME must point at the fresh folder before Init, so the database is created there
            // and holds only these rows.
            Environment.SetEnvironmentVariable("HOME", home);
            DataService.Init();
            await DataService.CreateImage(new ImageGeneratorModel { Prompt = "old", DateCreate = DateTime.Now.AddDays(-1), Status = "success" });
            await DataService.CreateImage(new ImageGeneratorModel { Prompt = "new", DateCreate = DateTime.Now, Status = "processing" });
            // This row has no status, so only "new" counts as processing.
            await DataService.CreateImage(new ImageGeneratorModel { Prompt = "middle", DateCreate = DateTime.Now.AddHours(-1) });

            // Rows come back ordered by DateCreate, newest first, not in insertion order.
            Assert.Equal(new[] { "new", "middle", "old" }, (await DataService.GetAllImages()).Select(image => image.Prompt));
            Assert.Equal("new", Assert.Single(await DataService.GetProcessing()).Prompt);
        }

        [Fact]
        public async Task RestoreGivesAYearFromTheYearPurchase()
        {
            new Phone();
            Plugin.InAppBilling.CrossInAppBilling.Current.PayForTests(true);
            Assert.True(await PurchaseManager.BuyYearSubsciption());
            // Buying a year sets the end 368 days ahead, checked within a one-minute window.
            Assert.InRange(PreferencesHelper.SubscriptionDateEnd, DateTime.UtcNow.AddDays(368).AddMinutes(-1), DateTime.UtcNow.AddDays(368));
            PreferencesHelper.SubscriptionDateEnd = DateTime.UtcNow.AddDays(-1);

            await PurchaseManager.RestoreAll();

            // After the end is expired, restore sets it 365 days ahead instead.
            Assert.InRange(PreferencesHelper.SubscriptionDateEnd, DateTime.UtcNow.AddDays(365).AddMinutes(-1), DateTime.UtcNow.AddDays(365));
        }

        [Fact]
        public void CoinsAboveFiveBecomeThirtyDaysOfPro()
        {
            var first = new Phone();
            PreferencesHelper.IsWelcomeEnd = true;
            PreferencesHelper.CoinCount = 5;
            // With exactly 5 coins, a launch shows the usual question and leaves the coins and
            // purchases untouched.
            new Phone(first.Device).Until("Нравится приложение?");
            Assert.Equal(5, PreferencesHelper.CoinCount);
            Assert.False(PurchaseManager.PurchaseExist);

            PreferencesHelper.CoinCount = 6;
            // With 6 coins, the launch shows a different screen instead.
            new Phone(first.Device).Until("Important update");

            // The coins are spent to -1 and Pro runs 30 days from now.
            Assert.Equal(-1, PreferencesHelper.CoinCount);
            Assert.InRange(PreferencesHelper.SubscriptionDateEnd, DateTime.UtcNow.AddDays(30).AddMinutes(-1), DateTime.UtcNow.AddDays(30));
        }
    }
}
