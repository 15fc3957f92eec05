/*
 * A colour picker page where a 5 by 5 button grid, shades of the chosen colour, a preview box, a
 * hex entry and HexColour are kept in step. Grid buttons, shade buttons and the Set hex action
 * each update the preview, entry and HexColour. Apply raises Colour_Applied with HexColour and
 * returns to a newly built UIOptionsPage.
 */
using System;
using Xd6.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xd6.Views.Options
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColourPicker : ContentPage
    {
        public string HexColour { get; set; }
        public string ColourProp { get; set; }
        public event EventHandler<string> Colour_Applied;

        /// <summary>
        /// The color argument must be readable by Color.FromHex, because it seeds the shades, the
        /// preview and HexColour.
        /// </summary>
        public ColourPicker(string colourPropertyName, string color = "#aaa", string elementTitle = "")
        {
            InitializeComponent();

            ColourButtonGrid.Columns = 5;
            ColourButtonGrid.Rows = 5;
            ColourButtonGrid.GenerateGrid("#AAA");
            ColourButtonGrid.GetShades(Color.FromHex(color));
            HexColour = color;
            ColourBox.Color = Color.FromHex(color);
            ColourProp = colourPropertyName;
            TitleLabel.Text = elementTitle;
            HexEntry.Text = color;
        }

        void Random_Clicked(object sender, EventArgs e)
        {
            ColourButtonGrid.GenerateGrid("#AAA");
        }

        void Apply_Clicked(object sender, EventArgs e)
        {
            // Colour_Applied is invoked without a null check, so a handler must be attached before
            // Apply is clicked.
            Colour_Applied(this, HexColour);

            //backtrack to options menu to update
            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
            // The page below this one is replaced by a new UIOptionsPage, so PopAsync lands on
            // options built after the handler ran. This needs at least two pages on the stack.
            Navigation.InsertPageBefore(new UIOptionsPage(), this);
            Navigation.PopAsync();
        }

        void ColourButton_Clicked(object sender, EventArgs e)
        {
            Color buttonColor = ((Button)sender).BackgroundColor;
            ColourButtonGrid.GetShades(buttonColor);
            ColourBox.Color = buttonColor;

            string hex = ColorToHex(buttonColor);
            HexColour = hex;
            HexEntry.Text = hex;
        }

        void Shade_Clicked(object sender, EventArgs e)
        {
            Color shadeColour = ((Button)sender).BackgroundColor;
            ColourBox.Color = shadeColour;

            string hex = ColorToHex(shadeColour);
            HexColour = hex;
            HexEntry.Text = hex;
        }

        void SetHex_Clicked(object sender, EventArgs e)
        {
            try
            {
                Color newCol = Color.FromHex(HexEntry.Text);
                // FromHex gives Color.Default, rather than throwing, for text it cannot read.
                if (newCol.IsDefault) throw new FormatException();
                // Rebuilding the colour from R, G and B drops any alpha in the entry, so
                // "#80FF0000" becomes opaque "#FF0000".
                Color newFinalCol = new Color(newCol.R, newCol.G, newCol.B);
                string hex = ColorToHex(newFinalCol);
                HexColour = hex;
                HexEntry.Text = hex;
                ColourButtonGrid.GetShades(newFinalCol);
                ColourBox.Color = newFinalCol;
            }
            catch
            {
                DisplayAlert("Invalid Entry", "Invalid HEX value, please retry", "OK");
            }
        }

        string ColorToHex(Color col)
        {
            // Components run from 0 to 1 and are scaled and truncated to 0 to 255. For example, R
            // 0.5 gives 127, which is hex "7F".
            int r = (int)(col.R * 255);
            int g = (int)(col.G * 255);
            int b = (int)(col.B * 255);

            return String.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        }

    }
}
