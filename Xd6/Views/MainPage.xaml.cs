/*
 * Tracks screen orientation in the view model and drives optional ads. While no upgrade is bought
 * and any earlier reward has expired, it preloads an interstitial and a rewarded ad, and shows the
 * remove-ads button only once the rewarded ad is ready. Confirming on that button plays the
 * rewarded ad. The reward handler stores an expiry time in app.Rewarded, and both the reward and
 * failure handlers detach themselves and hide the button.
 */
using System;
using System.Globalization;
using MarcTron.Plugin;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;


namespace Xd6.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        private App app;
        public MainPage()
        {
            InitializeComponent();
            app = (App)Application.Current;
        }

        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);

            // Orientation comes from the device display rather than from width and height; an
            // unknown orientation matches no case and leaves the flag unchanged.
            var orientation = DeviceDisplay.MainDisplayInfo.Orientation;

            switch (orientation)
            {
                case DisplayOrientation.Portrait:
                    ((MainPageViewModel)BindingContext).IsPortrait = true;
                    break;
                  case DisplayOrientation.Landscape:
                  // Phones in landscape keep whatever flag they had, so only tablets switch to the
                  // landscape layout.
                  if (Device.Idiom == TargetIdiom.Tablet) {
                    ((MainPageViewModel)BindingContext).IsPortrait = false;
                  }
                  break;
            }
        }

        protected override void OnAppearing()
        {
          base.OnAppearing();
          // Hidden first so the button shows only when a rewarded ad is already loaded; if one is
          // still loading, the button stays hidden until the page appears again.
          RemoveAdsButton.IsVisible = false;

          if (!app.UpgradePurchased && app.RewardExpired) {
            if (!CrossMTAdmob.Current.IsInterstitialLoaded())
            {
              CrossMTAdmob.Current.LoadInterstitial(app.AdTypeDict[1]);
            }

            if (CrossMTAdmob.Current.IsRewardedLoaded())
            {
              RemoveAdsButton.IsVisible = true;
            }
            else {
              CrossMTAdmob.Current.LoadRewarded(app.AdTypeDict[2]);
            }
          }
        }


        private async void RemoveAdsButton_OnClicked(object sender, EventArgs e)
        {
          if (await DisplayAlert("Temp Remove Ads", "Do you want to watch a video to temporarily remove all Ads in XD6 for 1 hour?" + Environment.NewLine + Environment.NewLine + "[To Remove Ads Permanently Upgrade Xd6 in the Options Menu]", "YES", "NO")) {
            // Hidden before the ad plays so it can't be pressed again meanwhile.
            RemoveAdsButton.IsVisible = false;
              // Removed before they are added and again when either runs, so each handler runs
              // once a reward however often YES is pressed.
              RemoveRewardHandlers();
              CrossMTAdmob.Current.OnUserEarnedReward += Current_OnUserEarnedReward;
              CrossMTAdmob.Current.OnRewardedFailedToLoad += FailedToLoad;
              CrossMTAdmob.Current.ShowRewarded();
          }
        }

        private void RemoveRewardHandlers()
        {
            CrossMTAdmob.Current.OnUserEarnedReward -= Current_OnUserEarnedReward;
            CrossMTAdmob.Current.OnRewardedFailedToLoad -= FailedToLoad;
        }

        private void Current_OnUserEarnedReward(object sender, MarcTron.Plugin.Extra.MTEventArgs e)
        {
            RemoveRewardHandlers();
            App app = (App)Application.Current;
            DateTime tempTime = DateTime.Now;
            // RewardAmount is taken as hours: an amount of 1 at 14:30 gives 15:30.
            tempTime = tempTime.AddHours(e.RewardAmount);
            // The invariant culture keeps the stored format independent of the device locale.
            app.Rewarded = tempTime.ToString(CultureInfo.InvariantCulture);
            // Not awaited, so the button is hidden without waiting for OK.
            DisplayAlert("Success!", $"Enjoy {e.RewardAmount} hour Ad free!", "OK");
            RemoveAdsButton.IsVisible = false;
        }
        private void FailedToLoad(object sender, EventArgs e)
        {
            RemoveRewardHandlers();
            DisplayAlert("Failed", "Failed to load video, please try again later", "OK");
            RemoveAdsButton.IsVisible = false;
        }

        }
}
