/*
 * Builds a spindown dice screen for one or two players. When the upgrade is not purchased and the
 * reward has expired, the constructor adds a banner ad and shows an interstitial. SetView then
 * fills DiceLayout with a stack of SpindownView controls sized from DiceLayout. Reset_Clicked
 * walks that latest stack and resets each view's model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;
using MarcTron.Plugin;
using MarcTron.Plugin.Controls;

namespace Xd6.Views.Spindown
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpindownPage : ContentPage
    {
        StackLayout playersLayout;

        public SpindownPage()
        {
            InitializeComponent();

            App app = (App)Application.Current;
            // Ads are shown only when both conditions hold: no upgrade and an expired reward.
            if (!app.UpgradePurchased && app.RewardExpired)
            {
                AdLayout.Children.Add(new MTAdView { AdsId = app.AdTypeDict[AdType.BANNER] });
                CrossMTAdmob.Current.ShowInterstitial();
            }

            // A NavParam that is not an int becomes 0, which takes the same single-view path as 1.
            SetView(BaseViewModel.NavParam is int i ? i : 0);
        }

        private void SetView(int players)
        {
            DiceLayout.Children.Clear();
            double height;
            double width;

            // Only a count of exactly 2 halves the height; every other count gets the full height.
            if (players == 2)
            {
                height = DiceLayout.Height / 2;
                width = DiceLayout.Width;

            }
            else
            {
                height = DiceLayout.Height;
                width = DiceLayout.Width;
            }

            playersLayout = new StackLayout
            {
                HeightRequest = height,
                WidthRequest = width,
            };
            if (players == 2)
            {
                // Player 1 is added before player 0, so it sits on top, and is rotated 180 degrees
                // to face the opposite edge.
                playersLayout.Children.Add(new SpindownView(1)
                {
                    WidthRequest = DiceLayout.Width,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Rotation = 180
                });
            }
            playersLayout.Children.Add(new SpindownView(0)
            {
                WidthRequest = DiceLayout.Width,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            DiceLayout.Children.Add(playersLayout);
        }

        private void Reset_Clicked(object sender, EventArgs e)
        {
            // playersLayout is set by SetView, so Reset only covers the dice from the latest
            // layout.
            foreach (var child in playersLayout.Children)
            {
                // Children that are not SpindownViews are skipped, and the cast requires each
                // view's BindingContext to be a SpindownView_ViewModel.
                if (child is SpindownView spindownView)
                {
                    ((SpindownView_ViewModel)spindownView.BindingContext).Reset();
                }
            }
        }
    }
}
