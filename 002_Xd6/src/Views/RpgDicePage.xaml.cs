using MarcTron.Plugin;
using MarcTron.Plugin.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;
using Xd6.Lib;

using System.Runtime.CompilerServices;

namespace Xd6.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RpgDicePage : ContentPage
    {
        public RpgDicePage()
        {
            InitializeComponent();

            var app = (App)Application.Current;

            // Ads are added only when the upgrade is not bought and no reward period is active;
            // both conditions are read once, at construction.
            if (!app.UpgradePurchased && app.RewardExpired)
            {
                AdLayout.Children.Add(new MTAdView() { AdsId = app.AdTypeDict[0] });
                CrossMTAdmob.Current.ShowInterstitial();
            }

        }
        protected override void OnAppearing()
        {

            if (((App)Application.Current).UpgradePurchased)
            {
                // The constructor runs once, so a purchase made later removes the banner here on
                // the next appearance.
                AdLayout.Children.Clear();
            }

        }
    }
}
