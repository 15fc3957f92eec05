/*
 * Lets the user pick colours for the app's interface and stores each choice in the application's
 * property store. The constructor binds the page to the running application and records each
 * colour property's current value under its key. A colour button's UID selects one of those keys.
 * Clicking the button opens a colour picker seeded with that key's value, and the picker's
 * Colour_Applied event writes the chosen colour back under the picker's property name. Properties
 * are saved after each applied colour, when the page disappears and on exit.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xd6.Lib;
using Xd6.Views;
using Xd6.Views.Options;

namespace Xd6.Options
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UIOptionsPage : ContentPage
    {
        Dictionary<string, string> PropKeys;
        App app = (App)App.Current;

        public UIOptionsPage()
        {
            InitializeComponent();

            BindingContext = Application.Current;
            app = (App)Application.Current;

            // Values are read once here, so each entry holds the colour current when the page was
            // built, not a colour applied later on this page.
            PropKeys = new Dictionary<string, string>()
            {
                { "MainBackgroundColour", app.MainBackgroundColour },
                { "NavBarColour", app.NavBarColour },
                { "NavTextColour", app.NavTextColour },
                { "StandardButtonColour", app.StandardButtonColour },
                { "StandardButtonTextColour", app.StandardButtonTextColour },
                { "StandardButtonBorderColour", app.StandardButtonBorderColour },
                { "HighlightButtonColour", app.HighlightButtonColour },
                { "HighlightButtonTextColour", app.HighlightButtonTextColour },
                { "HighlightButtonBorderColour", app.HighlightButtonBorderColour },
                { "LabelColour", app.LabelColour },
                { "LabelTextColour", app.LabelTextColour },
                { "LabelBorderColour", app.LabelBorderColour },
                { "DiceColour", app.DiceColour },
                { "DiceBackgroundColour", app.DiceBackgroundColour },
                { "DiceHighlightColour", app.DiceHighlightColour },
                { "RoundTextColour", app.RoundTextColour },
                { "RoundBackgroundColour", app.RoundBackgroundColour },
                { "RoundBorderColour", app.RoundBorderColour }
            };
        }

        void ColourButton_Clicked(System.Object sender, System.EventArgs e)
        {
            var button = (OptionButton)sender;
            // The button's UID must be one of the keys above, otherwise the dictionary lookup
            // throws KeyNotFoundException.
            var colourPicker = new ColourPicker(button.UID, PropKeys[button.UID], button.Text);

            colourPicker.Colour_Applied += OnColourApplied;
            Navigation.PushAsync(colourPicker);
        }

        void OnColourApplied(object sender, string colour)
        {
            var colourPicker = (ColourPicker)sender;

            // The picker's ColourProp names the property to overwrite, and saving right away
            // stores each choice on its own.
            Application.Current.Properties[colourPicker.ColourProp] = colour;
            Application.Current.SavePropertiesAsync();
        }

        void ApplyExit_Clicked(System.Object sender, System.EventArgs e)
        {
            Application.Current.SavePropertiesAsync();
            // Replaces the whole navigation stack with a new main page instead of popping back.
            Application.Current.MainPage = new NavigationPage(new MainPage());
        }

        void Refresh()
        {
            Navigation.PopAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            Application.Current.SavePropertiesAsync();
        }
    }
}
