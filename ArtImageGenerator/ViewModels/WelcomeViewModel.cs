/*
 * Drives the onboarding carousel: it builds four localized pages, logs each page the user reaches,
 * and derives button size and an opacity value from page position and screen height. The last page
 * is the paywall and carries its own RemoveAdsViewModel. Purchase reads that model's selected plan
 * to pick which subscription to buy. Purchase follows the subscription screen's flow, showing a
 * success alert and invoking ClosePage when the store reports success.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ArtImageGenerator.Common;
using ArtImageGenerator.Resources.Localization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ArtImageGenerator.ViewModels
{
    public class WelcomeViewModel : BaseViewModel
    {
        private int _position;
        private RemoveAdsViewModel dataContext;
        private ObservableCollection<WelcomeItem> _items;

        public int Position
        {
            get => _position;
            set
            {
                // Position is zero-based, so page 0 is logged as "onboarding_page_1". The event is
                // sent on every set, even when the page does not change.
                Consts.TrackEvent($"onboarding_page_{value + 1}");
                SetProperty(ref _position, value);
                OnPropertyChanged(nameof(Opacity));
            }
        }

        /// <summary>
        /// Returns 0.4 on the fourth page (Position 3) or when only one page exists, and 0 on the
        /// others.
        /// </summary>
        public float Opacity
        {
            get
            {
                if (Items.Count == 1)
                    return 0.4f;
                if (Position == 3)
                    return 0.4f;
                
                return 0;
            }
        }

        /// <summary>
        /// Uses integer division, so a height of 64 gives 21 and a height of 32 gives 10.
        /// </summary>
        public int ButtonRadius => ButtonHeight / 3;

        public int ButtonHeight
        {
            get
            {
                // MainDisplayInfo.Height is in physical pixels, so the 1200 threshold depends on
                // pixel count: 1136 gives 32, and 1920 gives 64.
                double height = DeviceDisplay.MainDisplayInfo.Height;
                if (height < 1200)
                {
                    return 32;
                }

                return 64;
            }
        }

        public ObservableCollection<WelcomeItem> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public Action ClosePage { get; internal set; }

        public WelcomeViewModel()
        {
            Items = new ObservableCollection<WelcomeItem>();
            // Created before Init so the last page can hold it as its DataContext; creating it
            // also starts its background price load.
            dataContext = new RemoveAdsViewModel();
            Init();
        }

        public void Init()
        {
            Consts.TrackEvent("onboarding_default_v4");
            // Replacing the collection raises Items through SetProperty, and the notices below
            // refresh values that depend on the display and page count. The pay page sets no
            // Image, and its subtitle follows the same platform choice as
            // RemoveAdsViewModel.CancelSubtitle.
            Items = new ObservableCollection<WelcomeItem>()
            {
                new WelcomeItem()
                {
                    Title = LocalizeResource.WelcomePageTitle1,
                    Subtitle = LocalizeResource.WelcomePageMessage1,
                    Image = "Image1",
                    ButtonName = LocalizeResource.WelcomePageButton1
                },
                new WelcomeItem()
                {
                    Title = LocalizeResource.WelcomePageTitle2,
                    Subtitle = LocalizeResource.WelcomePageMessage2,
                    Image = "Image2",
                    ButtonName = LocalizeResource.WelcomePageButton2
                },
                new WelcomeItem()
                {
                    Title = LocalizeResource.WelcomePageTitle3,
                    Subtitle = LocalizeResource.WelcomePageMessage3,
                    Image = "Image3",
                    ButtonName = LocalizeResource.WelcomePageButton3
                },
                new WelcomeItem()
                {
                    Title = LocalizeResource.WelcomePageTitle4,
                    Subtitle = Device.RuntimePlatform == Device.Android ? LocalizeResource.SubscribePageCancelAndroid : LocalizeResource.WelcomePageMessage4,
                    ButtonName = LocalizeResource.WelcomePageButton4,
                    IsPay = true,
                    DataContext = dataContext
                }
            };

            OnPropertyChanged(nameof(ButtonHeight));
            OnPropertyChanged(nameof(ButtonRadius));
            OnPropertyChanged(nameof(Opacity));
        }

        /// <summary>
        /// Reads the plan from the paywall page's view model, where plans 1 to 3 map to week, month
        /// and year. The IsBusy set here belongs to this view model, not to the paywall's.
        /// </summary>
        public async Task Purchase()
        {
            IsBusy = true;
            Consts.TrackEvent("click_buy_on_welcome_page");
            try
            {
                var isSuccess = false;
                switch (dataContext.SelectSubscibeType)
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
