/*
 * Shows at most one full-screen ad per call: the first loaded of a rewarded, rewarded-interstitial
 * or interstitial ad, checked in that order.
 */
namespace ArtImageGenerator.Common
{
    public class AdsManager
    {
        private static int callAds;

        public static void ShowAds()
        {
            // Paying users skip ads; if no kind is loaded, nothing is shown.
            if (PreferencesHelper.UserBuyAny || PurchaseManager.PurchaseExist)
                return;

            if (MarcTron.Plugin.CrossMTAdmob.Current.IsRewardedLoaded())
            {
                MarcTron.Plugin.CrossMTAdmob.Current.ShowRewarded();
                return;
            }
            if(MarcTron.Plugin.CrossMTAdmob.Current.IsRewardedInterstitialLoaded())
            {
                MarcTron.Plugin.CrossMTAdmob.Current.ShowRewardedInterstitial();
                return;
            }

            if (MarcTron.Plugin.CrossMTAdmob.Current.IsInterstitialLoaded())
            {
                MarcTron.Plugin.CrossMTAdmob.Current.ShowInterstitial();
                return;
            }
        }
    }
}
