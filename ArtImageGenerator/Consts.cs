/*
 * Holds shared string values: message names, analytics and ad identifiers, cross-promotion links,
 * culture codes and icon font names with glyphs. Ad unit and app link values are chosen from the
 * running platform on every read. Analytics events go through a platform service that is resolved
 * lazily.
 */
using ArtImageGenerator.Services;
using Xamarin.Forms;
using System.Collections.Generic;

namespace ArtImageGenerator
{
    public class Messages
	{
		/// <summary>
		/// UpdatePurchase and UpdatePurchaseMessage hold the same text, so either name addresses
		/// the same message.
		/// </summary>
		public const string UpdatePurchase = "UpdatePurchase";
        public const string UpdateImages = "UpdateImages";
        public const string DeleteImages = "DeleteImages";
        public const string UpdatePurchaseMessage = "UpdatePurchase";
        public const string IsImageSavedSuccessfullyMessage = "IsImageSavedSuccessfullyMessage";
        
    }

    public static class Consts
	{
        /// <summary>
        /// Expression-bodied, so each read returns a new list and edits to it are not kept.
        /// </summary>
        public static List<string> DeveloperMails => new List<string>() { "developer@mail.example" };
        public const string AppBundle = "1660438833";

        public const string AppMetrica = "YOUR_APPMETRICA_API_KEY";

        public const string AdMobAppLaunch = "ca-app-pub-2705292876032496~7526601295";

        static IFirebaseAnalyticsService _firebaseAnalyticsService;

        public static IFirebaseAnalyticsService FirebaseAnalyticsService
        {
            get
            {
                // The lookup runs only while the cache is null, so once an implementation is found
                // it is reused for every later read.
                if (_firebaseAnalyticsService == null)
                {
                    _firebaseAnalyticsService = DependencyService.Get<IFirebaseAnalyticsService>();
                }
                return _firebaseAnalyticsService;
            }
        }
        public static void TrackEvent(string name)
        {
            FirebaseAnalyticsService.TrackEvent(name);
        }

        /// <summary>
        /// Any platform other than iOS receives the Android unit.
        /// </summary>
        public static string InterstitialBanner => 
            Device.RuntimePlatform == Device.iOS ? "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID" : "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
        public static string RewardAds =>
            Device.RuntimePlatform == Device.iOS ? "YOUR_IOS_REWARDED_AD_UNIT_ID" : "YOUR_ANDROID_REWARDED_AD_UNIT_ID";

        public static string AppLink => 
            Device.RuntimePlatform == Device.iOS ? "https://redirect.appmetrica.yandex.com/serve/100120269393284481"
            : "https://redirect.appmetrica.yandex.com/serve/244235458677118584";

        public static string AppIPTV => "https://redirect.appmetrica.yandex.com/serve/1108500311242267828";
        public static string AppRadio => "https://redirect.appmetrica.yandex.com/serve/820269937456124354";
        public static string AppPDF => "https://redirect.appmetrica.yandex.com/serve/532039560616484269";
        public static string AppQr => "https://redirect.appmetrica.yandex.com/serve/26796939332855422";
        public static string AppHashTags => "https://redirect.appmetrica.yandex.com/serve/747232800863712009";
        public static string AppAudioTranscribe => "https://redirect.appmetrica.yandex.com/serve/1107520770197775860";
        /// <summary>
        /// A public static field, so all callers share one changeable list.
        /// </summary>
        public static List<string> RussianLanguageCulture = new List<string> { "be-BY", "uk-UA", "ru-RU" };
    }


    public class GlobalStatic
    {
        public const string LightIconsFontFamily = "IconsLightFont";
        public const string RegularIconsFontFamily = "IconsRegularFont";
        public const string SolidIconsFontFamily = "IconsSolidFont";

        /// <summary>
        /// Code points drawn through the icon font families above.
        /// </summary>
        public const string ImageIcon = "\uF302";
        public const string SettingsIcon = "\uF013";
    }
}
