/*
 * Builds the dice page, adds a banner ad and shows any loaded interstitial when the App reports no
 * upgrade purchase and an expired reward, and redraws the dice grid each time vm.DiceList changes.
 * OnAppearing runs vm.Init on every appearance. Each redraw rebuilds all cells, fades them in, and
 * only then sets vm.IsAnimating to false.
 */
using Plugin.InAppBilling;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandardDicePage : ContentPage
    {
        /// <summary>
        /// Read from the running App on each access rather than cached in the page.
        /// </summary>
        Style RollButtonStyle => ((App)Application.Current).RollButtonStyle;

        public StandardDicePage()
        {
            InitializeComponent();
            var app = (App)Application.Current;
            // Ads appear only when both hold: no upgrade purchased and the reward expired.
            if(!app.UpgradePurchased && app.RewardExpired)
            {
                AdLayout.Children.Add(new MarcTron.Plugin.Controls.MTAdView
                {
                    AdsId = app.AdTypeDict[AdType.BANNER]
                });

                // The interstitial is shown only if it has already loaded; nothing here waits for
                // it.
                if (MarcTron.Plugin.CrossMTAdmob.Current.IsInterstitialLoaded())
                {
                    MarcTron.Plugin.CrossMTAdmob.Current.ShowInterstitial();
                }
            }
            // Hooked once in the constructor, so every add, remove or reset of the list rebuilds
            // the whole layout.
            vm.DiceList.CollectionChanged += UpdateDiceLayout;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            vm.Init.Execute(null);
        }

        async void UpdateDiceLayout( object sender, System.EventArgs e)
        {
            DiceLayout.Children.Clear();
            double h;
            double w;
            // Cell size comes from the dice count: 1–2 dice give full width and half height, 3–4
            // give half width and half height, 5 or more give half width and a third of the
            // height. An empty list takes the first case and adds no cells.
            if (vm.DiceList.Count <= 2)
            {
                h = DiceLayout.Height / 2;
                w = DiceLayout.Width;
            }
            else
            {
                if (vm.DiceList.Count <= 4)
                {
                    h = DiceLayout.Height / 2;
                    w = DiceLayout.Width / 2;
                }
                else
                {
                    h = DiceLayout.Height / 3;
                    w = DiceLayout.Width / 2;
                }
            }

            // Hidden while the cells are rebuilt, then faded back in below.
            DiceLayout.Opacity = 0;

            for (int i = 0; i < vm.DiceList.Count; i++)
            {
                var layoutHolder = new StackLayout { HeightRequest = h, WidthRequest = w };
                layoutHolder.Children.Add(new Dice.DiceView()
                {
                    WidthRequest = DiceLayout.Width,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    DiceBgColor = Color.Transparent,
                    ViewType = vm.DiceList[i].DiceViewType,
                    ScaleTo = Dice.DiceView.DiceScaleTo.layout,
                    DiceColor = Color.FromHex(((App)Application.Current).DiceColour),
                    SelectedColor = Color.FromHex(((App)Application.Current).DiceHighlightColour)
                });
                DiceLayout.Children.Add(layoutHolder);
            }

            // Fade time is DiceRollSpeed times 10 ms, so a speed of 50 gives 500 ms.
            await DiceLayout.FadeTo(1, (uint)(((App)Application.Current).DiceRollSpeed * 10));

            // Cleared only after the fade has finished.
            vm.IsAnimating = false;
        }
    }
}
