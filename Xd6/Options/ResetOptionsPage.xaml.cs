/*
 * Wipes every stored app property except the upgrade flag, saves, and restarts navigation at a
 * fresh main page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xd6.Options
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetOptionsPage : ContentPage
    {
        public ResetOptionsPage()
        {
            InitializeComponent();
        }

        public void ResetClicked(object sender, EventArgs e)
        {
            App app = Application.Current as App;
            // Read before Clear so the purchase state survives the wipe and can be written back.
            bool upgradePurchased = app.UpgradePurchased;

            Application.Current.Properties.Clear();

            app.UpgradePurchased = upgradePurchased;               

            Application.Current.SavePropertiesAsync();
            // Replacing MainPage discards the old navigation stack.
            Application.Current.MainPage = new NavigationPage(new Views.MainPage())
            {
                BarBackgroundColor = Color.FromHex(app.NavBarColour),
                BarTextColor = Color.FromHex(app.NavTextColour)
            };
        }
    }
}
