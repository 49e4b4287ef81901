/*
 * Sets up the app at launch. It initializes the collection-view library and the data service,
 * wires the ad events, and picks the first page by whether the welcome flow has finished. Each
 * start counts launches, asks for a review on the second and third, and preloads ads unless a
 * purchase exists. Closing either ad kind loads a new interstitial.
 */
using Xamarin.Forms;
using ArtImageGenerator.Views;
using MarcTron.Plugin;
using DevExpress.XamarinForms.CollectionView;

namespace ArtImageGenerator
{
	public partial class App : Application
	{
		public App ()
		{
            // Runs before InitializeComponent, so the library is ready when the XAML builds its
            // controls.
            Initializer.Init();
            InitializeComponent();
            Services.DataService.Init();
            CrossMTAdmob.Current.OnInterstitialClosed += OnInterstitialClosed;
            CrossMTAdmob.Current.OnInterstitialOpened += OnInterstitialOpened;
            CrossMTAdmob.Current.OnInterstitialLoaded += OnInterstitialLoaded;

            CrossMTAdmob.Current.OnRewardedClosed += OnRewardClosed;
            // Opening a rewarded ad reuses the empty interstitial-opened handler.
            CrossMTAdmob.Current.OnRewardedOpened += OnInterstitialOpened;
            CrossMTAdmob.Current.OnRewardedLoaded += OnRewardLoaded;
            
            // A finished welcome flow goes straight to the tabbed main page; otherwise the welcome
            // page comes first.
            if (Common.PreferencesHelper.IsWelcomeEnd)
            {
                MainPage = new MainPage();
            }
            else
            {
                MainPage = new WelcomePage();
            }         
        }

        protected override void OnStart ()
		{
            {
                // The count is kept across runs. The first start stores 1, and the next stores 2,
                // which triggers the review request.
                Common.PreferencesHelper.LaunchCount++;
                if (Common.PreferencesHelper.LaunchCount == 2 || Common.PreferencesHelper.LaunchCount == 3)
                {
                    Common.CommonHelper.RequestAppReview();
                }
                
                if (!Common.PurchaseManager.PurchaseExist)
                {
                    CrossMTAdmob.Current.LoadRewarded(Consts.RewardAds, null);
                    CrossMTAdmob.Current.LoadInterstitial(Consts.InterstitialBanner);
                }
            }
        }

		protected override void OnSleep ()
		{
          
        }

		protected override void OnResume()
		{
			
		}
        void OnInterstitialClosed(object sender, System.EventArgs e)
        {
            CrossMTAdmob.Current.LoadInterstitial(Consts.InterstitialBanner);
        }

        void OnInterstitialOpened(object sender, System.EventArgs e)
        {
        }

        void OnRewardClosed(object sender, System.EventArgs e)
        {
            CrossMTAdmob.Current.LoadInterstitial(Consts.InterstitialBanner);
        }

        void OnRewardLoaded(object sender, System.EventArgs e)
        {
            System.Console.WriteLine("LOADED");
        }

        void OnInterstitialLoaded(object sender, System.EventArgs e)
        {
            System.Console.WriteLine("LOADED");
        }
    }

}
