/*
 * Typed static properties over Xamarin.Essentials Preferences: each reads its key with a fixed
 * default when nothing is stored and writes through on set, so values persist across launches and
 * are seen by every caller in the app.
 */
using ArtImageGenerator.Models;
using Xamarin.Essentials;

namespace ArtImageGenerator.Common
{
    public class PreferencesHelper
    {
        /// <summary>
        /// These strings are the stored names; renaming one leaves values saved under the old name
        /// unread, and the property falls back to its default.
        /// </summary>
        private const string KEYLaunchCount = "LaunchCount";
        private const string KEYCoinCount = "CoinCount";
        private const string KEYUserBuyAny = "UserBuyAny";
        private const string KEYAppTracking = "IsAppTrackingRequest";
        private const string KEYSubscriptionDateEnd = "SubscriptionDateEnd";
        private const string KeyIsFirstPictureSaved = "IsFirstPictureSaved";
        private const string KeyIsWelcomeEnd = "IsWelcomeEnd";

        public static int LaunchCount
        {
            get { return Preferences.Get(KEYLaunchCount, 0); }
            set { Preferences.Set(KEYLaunchCount, value); }
        }

        public static int CoinCount
        {
            // An unset count reads as 5; CoinManager converts only counts above 5 and stores -1
            // once done.
            get { return Preferences.Get(KEYCoinCount, 5); }
            set { Preferences.Set(KEYCoinCount, value); }
        }

        public static bool UserBuyAny
        {
            get { return Preferences.Get(KEYUserBuyAny, false); }
            set { Preferences.Set(KEYUserBuyAny, value); }
        }

        public static bool IsAppTrackingRequest
        {
            get { return Preferences.Get(KEYAppTracking, false); }
            set { Preferences.Set(KEYAppTracking, value); }
        }

        public static System.DateTime SubscriptionDateEnd
        {
            // The default is computed at each read: with nothing stored, the end date is always
            // five minutes before now, so a fresh install reads as expired.
            get { return Preferences.Get(KEYSubscriptionDateEnd, System.DateTime.UtcNow.AddMinutes(-5)); }
            set { Preferences.Set(KEYSubscriptionDateEnd, value); }
        }

        public static bool IsFirstPictureSaved
        {
            get { return Preferences.Get(KeyIsFirstPictureSaved, false); }
            set { Preferences.Set(KeyIsFirstPictureSaved, value); }
        }

        public static bool IsWelcomeEnd
        {
            get { return Preferences.Get(KeyIsWelcomeEnd, false); }
            set { Preferences.Set(KeyIsWelcomeEnd, value); }
        }
    }
}
