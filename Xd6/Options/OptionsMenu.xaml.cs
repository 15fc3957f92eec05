using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.Views;

namespace Xd6.Options
{
    /// <summary>
    /// Main options menu
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionsMenu : ContentPage
    {
        /// <summary>
        /// Constructor for class.
        /// </summary>
        public OptionsMenu()
        {
            InitializeComponent();
            // Switches and the slider bind straight to App properties, so toggling them changes
            // settings with no handler code here.
            BindingContext = Application.Current;
            // Runs after InitializeComponent because it sets the named buttons, which are null
            // before the XAML loads.
            CheckExtraEnabled();
        }

        /// <summary>
        /// Pushes <see cref="AdvancedOptions"/> instance 
        /// into the <see cref="NavigationPage"/>'s stack on
        /// advanced button press
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public void Advanced_Clicked(object o, EventArgs e) =>
            Navigation.PushAsync(new AdvancedOptions());

        /// <summary>
        /// Pushes <see cref="UIOptionsPage"/> instance 
        /// into the <see cref="NavigationPage"/>'s stack on
        /// UI button press
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public void UI_Clicked(object o, EventArgs e) =>
            Navigation.PushAsync(new UIOptionsPage());

        /// <summary>
        /// Navigates to <see cref="MainPage"/> instance on
        /// upgrade paid, enabling extra UI and removing the
        /// need for the upgrade button
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public async void Upgrade_Clicked(object o, EventArgs e)
        {
            var result = await DisplayAlert("Upgrade Xd6",
                "Upgrade Xd6 to remove Ads and unlock UI customisation?", "Yes", "No");

            var app = Application.Current as App;

            if (result)
            {
                await IAP.Purchase();

                // IAP.Outcome is shown as is, with an empty title; it holds the result text of the
                // call just awaited.
                await DisplayAlert("", IAP.Outcome, "OK");

                // The root page is replaced whether or not the purchase succeeded, so the menu and
                // the ad or UI state are rebuilt from the current UpgradePurchased value.
                Application.Current.MainPage = new NavigationPage(new MainPage())
                {
                    BarBackgroundColor = Color.FromHex(app.NavBarColour),
                    BarTextColor = Color.FromHex(app.NavTextColour)
                };
            }

            // Saves on both Yes and No, so any switch or slider changes made on this page are
            // persisted too.
            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// Restores previous purchase on restore
        /// button press
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public async void Restore_Clicked(object o, EventArgs e)
        {
            var result = await DisplayAlert("Restore Purchases",
                "Connect and restore purchases?", "Yes", "No");

            var app = Application.Current as App;

            if (result)
            {
                await IAP.Restore();

                await DisplayAlert("", IAP.Outcome, "OK");

                Application.Current.MainPage = new NavigationPage(new MainPage())
                {
                    BarBackgroundColor =
                            Color.FromHex(app.NavBarColour),
                    BarTextColor =
                            Color.FromHex(app.NavTextColour)
                };
            }

            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// Wipes all settings except those bought 
        /// with the in app purchase. Navigates to 
        /// <see cref="MainPage"/> instance on confirmation
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public async void Reset_Clicked(object o, EventArgs e)
        {
            var reset = await DisplayAlert("Reset All Settings",
                "Are you sure you want to reset all settings to default?", "Yes", "No");

            //If yes selected
            if (reset)
            {
                PerformReset();
            }
        }

        /// <summary>
        /// Performs settings reset
        /// </summary>
        void PerformReset()
        {
            var app = Application.Current as App;
            var boolVal = app.UpgradePurchased;

            // Clear wipes every stored property, including the upgrade flag, so the flag is read
            // beforehand and written back right after; dropping that would lock out a paid user.
            Application.Current.Properties.Clear();

            // Written back before the save below so the persisted store still holds the purchase
            // after the reset.
            app.UpgradePurchased = boolVal;
            Application.Current.SavePropertiesAsync();

            // Rebuilding the root page makes every screen re-read the now-default properties; the
            // bar colours come from app after the clear, so they are the defaults.
            Application.Current.MainPage = new NavigationPage(new MainPage())
            {
                BarBackgroundColor = Color.FromHex(app.NavBarColour),
                BarTextColor = Color.FromHex(app.NavTextColour)
            };
        }

        /// <summary>
        /// Checks if the upgrade has been bought or not.
        /// Shows the UI button and hides the upgrade and restore
        /// buttons if it has, does the reverse if not
        /// </summary>
        void CheckExtraEnabled()
        {
            // Only called from the constructor, so the buttons reflect the upgrade state when the
            // page is built; later changes show up once a new page is created.
            if (((App)Application.Current).UpgradePurchased)
            {
                uiButton.IsVisible = true;
                upgradeButton.IsVisible = false;
                restoreButton.IsVisible = false;
            }

            else
            {
                uiButton.IsVisible = false;
                upgradeButton.IsVisible = true;
                restoreButton.IsVisible = true;
            }
        }
    }
}
