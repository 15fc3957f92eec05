/*
 * Supplies screen-derived sizes, font sizes and theme colour strings to the rest of the app as
 * static properties. Sizes come from the main display width converted to device-independent units,
 * and each font size picks a multiple of that scale by platform and device idiom, with fixed
 * fallbacks elsewhere. Colour properties forward to the running App instance, so they reflect its
 * current values each time they are read. Everything except the App reference is computed on every
 * access.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Xd6.Styles
{
    public static class UIStyles
    {
        /// <summary>
        /// Captured once when the class is first used; if Application.Current is not an App at that
        /// moment this stays null and every colour getter throws NullReferenceException.
        /// </summary>
        private static App App = (Application.Current) as App;
        public static double Density => DeviceDisplay.MainDisplayInfo.Density;
        /// <summary>
        /// Width is in pixels for the current orientation, and is re-read on each access, so values
        /// follow rotation.
        /// </summary>
        public static double ScreenWidth => DeviceDisplay.MainDisplayInfo.Width;
        /// <summary>
        /// A 1080 pixel screen at density 3 is 360 units wide, giving a scale of 3.6.
        /// </summary>
        public static double TextScale => (ScreenWidth / Density) / 100;
        public static double WidthD => ScreenWidth / Density;
        /// <summary>
        /// With a 360 unit width the die is 60 units and the half die 30.
        /// </summary>
        public static double DiceHeight => ((ScreenWidth / Density)) / 6;
        public static double HalfDiceHeight => ((ScreenWidth / Density)) / 12;

        /// <summary>
        /// Each colour is a string held by App and read at call time, so changing it on App takes
        /// effect on the next read.
        /// </summary>
        public static string NavTextColour => App.NavTextColour;
        public static string NavBarColour => App.NavBarColour;
        public static string MainBackgroundColour => App.MainBackgroundColour;
        public static string RoundBackgroundColour => App.RoundBackgroundColour;
        public static string RoundTextColour => App.RoundTextColour;
        public static string RoundBorderColour => App.RoundBorderColour;
        public static string DiceColour => App.DiceColour;
        public static string DiceBackgroundColour => App.DiceBackgroundColour;
        public static string DiceHighlightColour => App.DiceHighlightColour;
        public static string StandardButtonColour => App.StandardButtonColour;
        public static string StandardButtonTextColour => App.StandardButtonTextColour;
        public static string StandardButtonBorderColour => App.StandardButtonBorderColour;
        public static string HighlightButtonColour => App.HighlightButtonColour;
        public static string HighlightButtonTextColour => App.HighlightButtonTextColour;
        public static string HighlightButtonBorderColour => App.HighlightButtonBorderColour;
        public static string LabelColour => App.LabelColour;
        public static string LabelTextColour => App.LabelTextColour;
        public static string LabelBorderColour => App.LabelBorderColour;
        public static string DiceLabelLayout => App.DiceLabelLayout;

        /// <summary>
        /// Phones and tablets on Android and iOS scale with TextScale (3.6 × 5 = 18); other idioms
        /// get 15 and other platforms 20.
        /// </summary>
        public static double KeypadNumButtonFontSize => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 5,
                TargetIdiom.Tablet => TextScale * 5,
                _ => 15
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 5,
                TargetIdiom.Tablet => TextScale * 5,
                _ => 15
            },
            _ => 20,
        };

        /// <summary>
        /// At a scale of 3.6 this gives 14.4 on phones and tablets.
        /// </summary>
        public static double KeypadTextButtonFontSize => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 4,
                TargetIdiom.Tablet => TextScale * 4,
                _ => 15
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 4,
                TargetIdiom.Tablet => TextScale * 4,
                _ => 15
            },
            _ => 20,
        };

        /// <summary>
        /// At a scale of 3.6 this gives 10.8 on phones and tablets.
        /// </summary>
        public static double ButtonFontSize => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 3,
                TargetIdiom.Tablet => TextScale * 3,
                _ => 15
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 3,
                TargetIdiom.Tablet => TextScale * 3,
                _ => 15
            },
            _ => 20
        };

        /// <summary>
        /// Tablets use a larger multiple than phones: at 3.6 that is 9 against 5.4; everything else
        /// gets 10.
        /// </summary>
        public static double ButtonFontSize_Small => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 1.5,
                TargetIdiom.Tablet => TextScale * 2.5,
                _ => 10
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 1.5,
                TargetIdiom.Tablet => TextScale * 2.5,
                _ => 10
            },
            _ => 10
        };

        /// <summary>
        /// Phones differ by platform: at 3.6 Android gives 14.4 and iOS 16.2, while tablets on both
        /// give 18.
        /// </summary>
        public static double ButtonFontSize_Medium => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 4,
                TargetIdiom.Tablet => TextScale * 5,
                _ => 15
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 4.5,
                TargetIdiom.Tablet => TextScale * 5,
                _ => 15
            },
            _ => 15
        };

        /// <summary>
        /// At a scale of 3.6 this gives 9 on phones and tablets; other cases get 10.
        /// </summary>
        public static double DisplayFontSize_Small => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 2.5,
                TargetIdiom.Tablet => TextScale * 2.5,
                _ => 10
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 2.5,
                TargetIdiom.Tablet => TextScale * 2.5,
                _ => 10
            },
            _ => 10
        };

        /// <summary>
        /// At a scale of 3.6 this gives 11.52 on phones and tablets; other cases get 15.
        /// </summary>
        public static double DisplayFontSize_Medium => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 3.2,
                TargetIdiom.Tablet => TextScale * 3.2,
                _ => 15
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 3.2,
                TargetIdiom.Tablet => TextScale * 3.2,
                _ => 15
            },
            _ => 15
        };

        /// <summary>
        /// At a scale of 3.6 this gives 18 on phones and tablets; other cases get 20.
        /// </summary>
        public static double DisplayFontSize_Large => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 5,
                TargetIdiom.Tablet => TextScale * 5,
                _ => 20
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 5,
                TargetIdiom.Tablet => TextScale * 5,
                _ => 20
            },
            _ => 20
        };

        /// <summary>
        /// At a scale of 3.6 this gives 36 on phones and tablets; other cases get 20.
        /// </summary>
        public static double DisplayFontSize_XLarge => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 10,
                TargetIdiom.Tablet => TextScale * 10,
                _ => 20
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => TextScale * 10,
                TargetIdiom.Tablet => TextScale * 10,
                _ => 20
            },
            _ => 20
        };

        /// <summary>
        /// Padding ignores screen width: tablets get 4, and phones, other idioms and other
        /// platforms all get 1.
        /// </summary>
        public static double FrameDefaultPadding => Device.RuntimePlatform switch
        {
            Device.Android => Device.Idiom switch
            {
                TargetIdiom.Phone => 1,
                TargetIdiom.Tablet => 4,
                _ => 1
            },
            Device.iOS => Device.Idiom switch
            {
                TargetIdiom.Phone => 1,
                TargetIdiom.Tablet => 4,
                _ => 1,
            },
            _ => 1,
        };

    }

}
