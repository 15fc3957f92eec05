/*
 * Sets up the dice page. After the XAML loads, the constructor puts the built dice layout at the
 * top of the root StackLayout. It then sets each listed die object's Parent to vm and routes every
 * matching click command to vm.AddToDiceList. It adds a banner and shows an interstitial only
 * while no upgrade is purchased and the reward has expired. OnAppearing removes the ad views
 * whenever the upgrade is purchased, so a purchase made after construction takes effect the next
 * time the page appears.
 */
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
            // InitializeComponent must run first because Content and AdLayout come from the XAML;
            // the cast below throws if the root content is not a StackLayout.
            InitializeComponent();
            ((StackLayout)Content).Children.Insert(0, BuildDiceLayout());

            // bind commands for clicking dice
            vm.d4.Parent = vm;
            vm.d4k3.Parent = vm;
            vm.d6.Parent = vm;
            vm.d8.Parent = vm;
            vm.dd.Parent = vm;
            vm.dh.Parent = vm;
            vm.d10.Parent = vm;
            vm.d00.Parent = vm;
            vm.d12.Parent = vm;
            vm.d20.Parent = vm;
            vm.d100.Parent = vm;

            vm.d000.Parent = vm;
            vm.d000C.Parent = vm;
            vm.d00C.Parent = vm;
            vm.dC.Parent = vm;
            vm.d10C.Parent = vm;
            vm.dCC.Parent = vm;

            vm.ddC.Parent = vm;
            vm.d100C.Parent = vm;
            vm.d1000.Parent = vm;
            vm.d1000C.Parent = vm;
            vm.dF.Parent = vm;

            vm.d4ClickCommand = vm.AddToDiceList;
            vm.d4k3ClickCommand = vm.AddToDiceList;
            vm.d6ClickCommand = vm.AddToDiceList;
            vm.d8ClickCommand = vm.AddToDiceList;
            vm.ddClickCommand = vm.AddToDiceList;
            vm.dhClickCommand = vm.AddToDiceList;
            vm.d10ClickCommand = vm.AddToDiceList;
            vm.d00ClickCommand = vm.AddToDiceList;
            vm.d12ClickCommand = vm.AddToDiceList;
            vm.d20ClickCommand = vm.AddToDiceList;
            vm.d100ClickCommand = vm.AddToDiceList;

            vm.d000ClickCommand = vm.AddToDiceList;
            vm.d000CClickCommand = vm.AddToDiceList;
            vm.d00CClickCommand = vm.AddToDiceList;
            vm.dCClickCommand = vm.AddToDiceList;
            vm.d10CClickCommand = vm.AddToDiceList;
            vm.dCCClickCommand = vm.AddToDiceList;

            vm.ddCClickCommand = vm.AddToDiceList;
            vm.d100CClickCommand = vm.AddToDiceList;
            vm.d1000ClickCommand = vm.AddToDiceList;
            vm.d1000CClickCommand = vm.AddToDiceList;
            vm.dFClickCommand = vm.AddToDiceList;

            var app = (App)Application.Current;

            // Example: with UpgradePurchased false and RewardExpired true, both ads appear; if the
            // upgrade is purchased or the reward has not expired, neither does.
            if (!app.UpgradePurchased && app.RewardExpired)
            {
                AdLayout.Children.Add(new MTAdView() { AdsId = app.AdTypeDict[AdType.BANNER] });
                CrossMTAdmob.Current.ShowInterstitial();
            }

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (((App)Application.Current).UpgradePurchased)
            {
                // Clearing unconditionally covers both cases: no banner was ever added, or one was
                // added before the purchase.
                AdLayout.Children.Clear();
            }

        }
    }
}
