/*
 * Backs the subscription screen: it shows plan prices, tracks which of four plans is selected, and
 * starts a purchase or restore through PurchaseManager. The constructor starts a background price
 * load that replaces the built-in fallback prices when the store answers. The selected plan is an
 * int from 1 to 4, set through the select command's parameter. The SelectType1–4 properties and
 * IsAllowTrial are derived from it and refreshed by its setter. Buying maps plans 1, 2 and 3 to
 * the week, month and year subscriptions and closes the page on success.
 */
using System;
using System.Threading.Tasks;
using ArtImageGenerator.Common;
using ArtImageGenerator.Resources.Localization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ArtImageGenerator.ViewModels
{
    public class RemoveAdsViewModel : BaseViewModel
    {
        /// <summary>
        /// A trial is offered for every plan except 1, so the default plan 2 allows it.
        /// </summary>
        public bool IsAllowTrial
        {
            get => !(SelectSubscibeType == 1);
        }

        /// <summary>
        /// Fallback display prices, used until ShowPrice replaces them and kept if the price
        /// request fails.
        /// </summary>
        private string priceWeek = "2.99 $";
        private string priceMonth = "4.99 $";
        private string priceYear = "19.99 $";
        private string priceLifetime = "...";
        private int _selectSubscibeType = 2;
        private string _busyText = LocalizeResource.BuyProcess;
        #region Properties
        
        public string CancelSubtitle
        {
            get
            {
                return Device.RuntimePlatform == Device.Android
                    ? LocalizeResource.SubscribePageCancelAndroid
                    : LocalizeResource.WelcomePageMessage4;
            }
        }

        public string PriceWeek
        {
            get => priceWeek;
            set => SetProperty(ref priceWeek, value);
        }
        
        public string PriceMonth
        {
            get => priceMonth;
            set => SetProperty(ref priceMonth, value);
        }
        
        public string PriceYear
        {
            get => priceYear;
            set => SetProperty(ref priceYear, value);
        }
        public string PriceLifetime
        {
            get => priceLifetime;
            set => SetProperty(ref priceLifetime, value);
        }
        
        /// <summary>
        /// Each SelectTypeN returns a non-zero value only while plan N is selected, and 0
        /// otherwise.
        /// </summary>
        public int SelectType1
        {
            get
            {
                if (SelectSubscibeType == 1)
                {
                    return 3;
                }

                return 0;
            }
        }
        
        public int SelectType2
        {
            get
            {
                if (SelectSubscibeType == 2)
                {
                    return 3;
                }

                return 0;
            }
        }

        public int SelectType3
        {
            get
            {
                if (SelectSubscibeType == 3)
                {
                    return 3;
                }

                return 0;
            }
        }
        
        /// <summary>
        /// Plan 4 gives 4 rather than 3 when selected.
        /// </summary>
        public int SelectType4
        {
            get
            {
                if (SelectSubscibeType == 4)
                {
                    return 4;
                }

                return 0;
            }
        }


        /// <summary>
        /// SetProperty notifies only SelectSubscibeType, so the dependent properties are raised by
        /// hand here. They are raised even when the value did not change.
        /// </summary>
        public int SelectSubscibeType
        {
            get => _selectSubscibeType;
            set
            {
                SetProperty(ref _selectSubscibeType, value);
                OnPropertyChanged(nameof(SelectType1));
                OnPropertyChanged(nameof(SelectType2));
                OnPropertyChanged(nameof(SelectType3));
                OnPropertyChanged(nameof(SelectType4));
                OnPropertyChanged(nameof(IsAllowTrial));
            }
        }

        public string BusyText
        {
            get => _busyText;
            set
            {
                SetProperty(ref _busyText, value);
            }
        }

        /// <summary>
        /// Builds the per-month figure from the yearly price string with Utils.ParseCurrency. If
        /// that throws, the price string is logged and the fixed "1.66$" is returned, which matches
        /// the built-in 19.99 yearly price divided by 12.
        /// </summary>
        public string PriceYearPerMonth
        {
            get
            {
                try
                {
                    return Utils.ParseCurrency(priceYear);
                }
                catch
                {
                    Consts.TrackEvent($"Error parse currency: {priceYear}");
                    return "1.66$";
                }
            }
        }
        #endregion

        #region Commands

        public Command SelectSubscriptionTypeCommand { get; }
        public Command BuySubscriptionCommand { get; }
        public Command RestorePurchase { get; }

        #endregion

        public Action ClosePage { get; set; }

        public RemoveAdsViewModel()
        {
            // Task.Run starts ShowPrice without awaiting it, so the commands exist before prices
            // arrive. The price setters and IsBusy then change from a background thread.
            Task.Run(ShowPrice);
            
            SelectSubscriptionTypeCommand = new Command(OnSelectSubscription);
            BuySubscriptionCommand = new Command(OnBuySubscription);
            RestorePurchase = new Command(OnRestorePurchase);
        }

        private async Task ShowPrice()
        {
            IsBusy = true;
            try
            {
                // Prices are read by position: 0 week, 1 month, 2 year, 3 lifetime. A shorter list
                // throws at the first missing index and is caught below, which keeps the fallback
                // for each price not yet assigned.
                var prices = await PurchaseManager.GetSubscriptionPrices();
                PriceWeek = prices[0];
                PriceMonth = prices[1];
                PriceYear = prices[2];
                PriceLifetime = prices[3];
            }
            catch (Exception e)
            {
                Consts.TrackEvent("price_error");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Acts only on iOS. The alert in finally is shown whether or not RestoreAll completes
        /// normally.
        /// </summary>
        private async void OnRestorePurchase(object obj)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                IsBusy = true;
                try
                {
                    await PurchaseManager.RestoreAll();
                }
                finally
                {
                    await Application.Current.MainPage.DisplayAlert(LocalizeResource.BuySuccessTitle, "", "OK");
                    IsBusy = false;
                }
            }
        }

        private void OnSelectSubscription(object type)
        {
            // Convert.ToInt32 accepts the command parameter either as a string such as "3" or as a
            // number.
            SelectSubscibeType = Convert.ToInt32(type);
        }

        private async void OnBuySubscription()
        {
            IsBusy = true;
            Consts.TrackEvent("click_buy_on_subscription_page");
            try
            {
                var isSuccess = false;
                switch (SelectSubscibeType)
                {
                    case 1:
                        isSuccess = await PurchaseManager.BuyWeekSubsciption();
                        break;
                    case 2: 
                        isSuccess = await PurchaseManager.BuyMonthSubsciption();
                        break;
                    case 3:
                        isSuccess = await PurchaseManager.BuyYearSubsciption();
                        break;
                }

                if (isSuccess)
                {
                    // IsBusy is cleared before the alert, so the busy state is off while the alert
                    // waits for the user; finally clears it again on every path.
                    IsBusy = false;
                    await Application.Current.MainPage.DisplayAlert(LocalizeResource.BuySuccessTitle,
                        LocalizeResource.BuySuccessMessage, "OK");
                    ClosePage?.Invoke();                    
                }
            }
            finally
            {
                IsBusy = false;
            }
            
        }
    }
}
