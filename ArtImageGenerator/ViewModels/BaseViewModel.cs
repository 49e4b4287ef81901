/*
 * Base for the view models. It implements INotifyPropertyChanged and derives the ad and
 * subscription flags from the subscription end date in PreferencesHelper. The constructor reads
 * that date once and subscribes to UpdatePurchase, which reads it again through IsAdsVisible.
 * SetProperty stores a value and raises PropertyChanged only when the value differs under the
 * default equality comparer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ArtImageGenerator.Common;
using PropertyChanged;

using Xamarin.Forms;

namespace ArtImageGenerator.ViewModels
{
	public class BaseViewModel : INotifyPropertyChanged
	{
        private bool _isAdMobBannerFailedLoad;
        /// <summary>
        /// While ads are visible, the banner-failure flag makes exactly one of IsWorldAdsVisible
        /// and IsRussianAdsVisible true. While ads are hidden, both are false.
        /// </summary>
        public bool IsWorldAdsVisible
        {
            get
            {
                return isAdsVisible && !_isAdMobBannerFailedLoad;
            }
        }

        public bool IsRussianAdsVisible
        {
            get
            {
                return isAdsVisible && _isAdMobBannerFailedLoad;
            }
        }
        public bool IsSubscriptionActive
        {
            get
            {
                return !isAdsVisible;
            }
        }

        public bool IsAndroid => Device.RuntimePlatform == Device.Android;
        public bool IsIOS => Device.RuntimePlatform == Device.iOS;

        private bool isAdsVisible;
        private bool isBusy = false;
        private string title = string.Empty;
        public BaseViewModel()
        {
            MessagingCenter.Subscribe<object>(this, "UpdatePurchase", OnUpdatePurchase);

            // Ads are hidden only while the end date lies after the current UTC time. An end date
            // equal to now counts as expired.
            isAdsVisible = PreferencesHelper.SubscriptionDateEnd > DateTime.UtcNow ? false : true;
        }

        private void OnChangeAdBanner(object obj)
        {
            _isAdMobBannerFailedLoad = true;

            OnPropertyChanged(nameof(IsWorldAdsVisible));
            OnPropertyChanged(nameof(IsRussianAdsVisible));
        }

        private void OnUpdatePurchase(object obj)
        {
            IsAdsVisible = PreferencesHelper.SubscriptionDateEnd > DateTime.UtcNow ? false : true;
        }

        public bool IsAdsVisible
        {
            get
            {
                return isAdsVisible;
            }
            set
            {
                SetProperty(ref isAdsVisible, value);
                // IsSubscriptionActive has no field of its own, so its change is raised here by
                // hand.
                OnPropertyChanged(nameof(IsSubscriptionActive));
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action onChanged = null)
        {
            // On an equal value the method returns false and skips both onChanged and the event.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The handler is copied to a local first, so it cannot turn null between the check and
            // the call.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
