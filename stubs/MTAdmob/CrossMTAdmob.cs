// Stand-in for MarcTron's AdMob plugin: a load has its ad ready at once (Loaded); showing an ad
// prints it, opens it, and closes it again as the person would (Opened, Closed).
using System;

namespace MarcTron.Plugin
{
    public static class CrossMTAdmob
    {
        public static MTAdmobImplementation Current { get; } = new MTAdmobImplementation();
    }

    public class MTAdmobImplementation
    {
        bool interstitialLoaded;
        bool rewardedLoaded;

        public event EventHandler OnInterstitialLoaded;
        public event EventHandler OnInterstitialOpened;
        public event EventHandler OnInterstitialClosed;
        public event EventHandler OnRewardedLoaded;
        public event EventHandler OnRewardedOpened;
        public event EventHandler OnRewardedClosed;

        public void LoadInterstitial(string adUnit)
        {
            interstitialLoaded = true;
            OnInterstitialLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void LoadRewarded(string adUnit, object options = null)
        {
            rewardedLoaded = true;
            OnRewardedLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsInterstitialLoaded() => interstitialLoaded;

        public bool IsRewardedLoaded() => rewardedLoaded;

        /// <summary>
        /// The app never loads a rewarded interstitial.
        /// </summary>
        public bool IsRewardedInterstitialLoaded() => false;

        public void ShowInterstitial()
        {
            interstitialLoaded = false;
            Console.WriteLine("Ad: interstitial shown");
            OnInterstitialOpened?.Invoke(this, EventArgs.Empty);
            OnInterstitialClosed?.Invoke(this, EventArgs.Empty);
        }

        public void ShowRewarded()
        {
            rewardedLoaded = false;
            Console.WriteLine("Ad: rewarded shown");
            OnRewardedOpened?.Invoke(this, EventArgs.Empty);
            OnRewardedClosed?.Invoke(this, EventArgs.Empty);
        }

        public void ShowRewardedInterstitial()
        {
            Console.WriteLine("Ad: rewarded interstitial shown");
        }
    }
}
