/*
 * Holds the app's persistent settings and startup wiring, plus small value converters for
 * bindings. Nearly every property reads and writes a key in Application.Properties, falling back
 * to a hard-coded default when the key is absent. The constructor chooses per-platform ad unit
 * IDs, rewrites the stored colours with defaults when no upgrade has been bought, then builds
 * RollButtonStyle and the navigation page from the resulting colours. That order matters because
 * both the style and the bar colours read the properties at that moment. The three converter
 * classes map bound booleans to opacity, an inverted flag or visibility, and work one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using MarcTron.Plugin;
using MarcTron.Plugin.Controls;
using System.Collections.Generic;
using Xd6.Styles;

namespace Xd6
{    
    public partial class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// Hex colour strings that the colour getters return when no value is stored, and that
        /// ResetStyles writes back. They are also the values a user without the upgrade always ends
        /// up with.
        /// </summary>
        private const string NavTextColour_Default = "#ffffff";
        private const string NavBarColour_Default = "#2ab06e";
        private const string MainBackgroundColour_Default = "#ffffff";
        private const string RoundBackgroundColour_Default = "#ffffff";
        private const string RoundTextColour_Default = "#2ab06e";
        private const string RoundBorderColour_Default = "#2ab06e";

        /// <summary>
        /// Defaults for the dice colours; DiceLabelLayout reaches DiceBackgroundColour_Default
        /// indirectly when neither key is stored.
        /// </summary>
        private const string DiceColour_Default = "#646564";
        private const string DiceBackgroundColour_Default = "#def5ee";
        private const string DiceHighlightColour_Default = "#2ab06e";

        /// <summary>
        /// Defaults for ordinary buttons.
        /// </summary>
        private const string StandardButtonColour_Default = "#646564";
        private const string StandardButtonTextColour_Default = "#ffffff";
        private const string StandardButtonBorderColour_Default = "#646564";

        /// <summary>
        /// Defaults for highlighted buttons, which InitStyles turns into RollButtonStyle.
        /// </summary>
        private const string HighlightButtonColour_Default = "#2ab06e";
        private const string HighlightButtonTextColour_Default = "#ffffff";
        private const string HighlightButtonBorderColour_Default = "#2ab06e";

        /// <summary>
        /// Defaults for labels; LabelTextColour_Default also serves InfoTextColour and
        /// RoundInfoTextColour.
        /// </summary>
        private const string LabelColour_Default = "#f1f2f2";
        private const string LabelTextColour_Default = "#000000";
        private const string LabelBorderColour_Default = "#cccccc";

        /// <summary>
        /// Ad unit IDs, one per ad type on each platform; the constructor copies one platform's set
        /// into AdTypeDict.
        /// </summary>
        private const string IBanner = "YOUR_IOS_BANNER_AD_UNIT_ID";
        private const string ABanner = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
        private const string IInterstitial = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
        private const string AInterstitial = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";               
        private const string IRewarded = "YOUR_IOS_REWARDED_AD_UNIT_ID";
        private const string ARewarded = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";

        /// <summary>
        /// Keyed by ad type: AdType.BANNER (0) for banner, 1 for interstitial, 2 for rewarded. It
        /// stays null on any platform other than Android or iOS, because the constructor's switch
        /// has no default branch.
        /// </summary>
        public Dictionary<int, string> AdTypeDict;

        /// <summary>
        /// Built once by InitStyles in the constructor, so it captures the highlight colours of
        /// that moment; later colour changes do not reach it unless the style is rebuilt.
        /// </summary>
        public Style RollButtonStyle { get; private set; }

        /// <summary>
        /// Unlike the properties below, this is a plain in-memory value that is not written to
        /// Application.Properties, so it starts at 0 on every launch.
        /// </summary>
        public int DiceCount { get; set; }

        public bool UpgradePurchased
        {
            get
            {
                // An absent key means not purchased. The stored value must be a boxed bool, or the
                // cast throws InvalidCastException; the same rule holds for every cast getter in
                // this class.
                return Properties.ContainsKey("UpgradePurchased") && (bool)Properties["UpgradePurchased"];
            }
            set
            {
                Properties["UpgradePurchased"] = value;
            }
        }

        /// <summary>
        /// True once the current time is past the time stored in Rewarded. When no time is stored,
        /// Rewarded supplies the current time, so the result is false or, at most, within the same
        /// second.
        /// </summary>
        public bool RewardExpired
        {
            get
            {
                // The current time is read before Rewarded so that both readings can be compared.
                System.DateTime odtm = System.DateTime.Now;
                // Invariant culture matches the format in which Rewarded builds its fallback, so
                // the text round-trips on any device locale. Text that DateTime.Parse cannot read
                // throws FormatException here.
                System.DateTime ndtm = System.DateTime.Parse(Rewarded, CultureInfo.InvariantCulture);

                // Compare returns a positive value only when odtm is strictly later; equal times
                // count as not expired.
                return System.DateTime.Compare(odtm, ndtm) > 0;
            }
        }

        /// <summary>
        /// Stored as text rather than a DateTime, and read back through RewardExpired.
        /// </summary>
        public string Rewarded
        {
            get
            {
                // The fallback is generated afresh on each read and is not saved, so the key stays
                // absent until a setter writes it.
                return Properties.ContainsKey("Rewarded") ? (string)Properties["Rewarded"] :
                    DateTime.Now.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                Properties["Rewarded"] = value;
            }
        }

        /// <summary>
        /// Defaults to true when unset.
        /// </summary>
        public bool ModHoldD1
        {
            get
            {
                return Properties.ContainsKey("ModHoldD1") ? (bool)Properties["ModHoldD1"] : true;
            }

            set
            {
                Properties["ModHoldD1"] = value;
            }
        }

        /// <summary>
        /// Defaults to 50 when unset; the value must have been stored as an int for the unboxing
        /// cast to work.
        /// </summary>
        public int DiceRollSpeed
        {
            get
            {
                return Properties.ContainsKey("DiceRollSpeed") ? (int)Properties["DiceRollSpeed"] : 50;
            }

            set
            {
                Properties["DiceRollSpeed"] = value;
            }
        }

        /// <summary>
        /// Unlike the string colour settings further down, these three hold Color values directly,
        /// so a stored hex string under these keys would fail the cast.
        /// </summary>
        public Color StandardTextColour
        {
            get
            {
                return Properties.ContainsKey("StandardTextColour") ? (Color)Properties["StandardTextColour"] : Color.Black;
            }

            set
            {
                Properties["StandardTextColour"] = value;
            }
        }

        public Color StandardFrameColour
        {
            get
            {
                return Properties.ContainsKey("StandardFrameColour") ? (Color)Properties["StandardFrameColour"] : Color.White;
            }

            set
            {
                Properties["StandardFrameColour"] = value;
            }
        }

        public Color StandardFrameTextColour
        {
            get
            {
                return Properties.ContainsKey("StandardFrameTextColour") ? (Color)Properties["StandardFrameTextColour"] : Color.Black;
            }

            set
            {
                Properties["StandardFrameTextColour"] = value;
            }
        }

        //----------For modifier rules dice environment------------//
        public bool AutoRoundSwitch
        {
            // The round settings default to a limit of 4 rounds with auto switching on. Each round
            // title getter uses ToString() rather than a cast, so any stored object comes back as
            // text. Round switches default to off for rounds 1, 2 and 5 and on for rounds 3 and 4.
            get
            {
                return Properties.ContainsKey("AutoRoundSwitch") ? (bool)Properties["AutoRoundSwitch"] : true;
            }

            set
            {
                Properties["AutoRoundSwitch"] = value;
            }
        }

        public int MaxRounds
        {
            get
            {
                return Properties.ContainsKey("MaxRounds") ? (int)Properties["MaxRounds"] : 4;
            }

            set
            {
                Properties["MaxRounds"] = value;
            }
        }

        public string R1Title
        {
            get
            {
                // Defaults to "Hit" when unset.
                return Properties.ContainsKey("R1Title") ? Properties["R1Title"].ToString() : "Hit";
            }

            set
            {
                Properties["R1Title"] = value;
            }
        }

        public bool R1Switch
        {
            get
            {
                return Properties.ContainsKey("R1Switch") ? (bool)Properties["R1Switch"] : false;
            }

            set
            {
                Properties["R1Switch"] = value;
            }
        }

        public string R2Title
        {
            get
            {
                return Properties.ContainsKey("R2Title") ? Properties["R2Title"].ToString() : "Wound";
            }

            set
            {
                Properties["R2Title"] = value;
            }
        }

        public bool R2Switch
        {
            get
            {
                return Properties.ContainsKey("R2Switch") ? (bool)Properties["R2Switch"] : false;
            }

            set
            {
                Properties["R2Switch"] = value;
            }
        }

        public string R3Title
        {
            get
            {
                return Properties.ContainsKey("R3Title") ? Properties["R3Title"].ToString() : "Save";
            }

            set
            {
                Properties["R3Title"] = value;
            }
        }

        public bool R3Switch
        {
            get
            {
                return Properties.ContainsKey("R3Switch") ? (bool)Properties["R3Switch"] : true;
            }

            set
            {
                Properties["R3Switch"] = value;
            }
        }

        public string R4Title
        {
            get
            {
                return Properties.ContainsKey("R4Title") ? Properties["R4Title"].ToString() : "FNP";
            }

            set
            {
                Properties["R4Title"] = value;
            }
        }

        public bool R4Switch
        {
            get
            {
                return Properties.ContainsKey("R4Switch") ? (bool)Properties["R4Switch"] : true;
            }

            set
            {
                Properties["R4Switch"] = value;
            }
        }

        public string R5Title
        {
            get
            {
                return Properties.ContainsKey("R5Title") ? Properties["R5Title"].ToString() : "Round5";
            }

            set
            {
                Properties["R5Title"] = value;
            }
        }

        public bool R5Switch
        {
            get
            {
                return Properties.ContainsKey("R5Switch") ? (bool)Properties["R5Switch"] : false;
            }

            set
            {
                Properties["R5Switch"] = value;
            }
        }


        public string F1Name
        {
            get
            {
                return Properties.ContainsKey("F1Name") ? Properties["F1Name"].ToString() : "Expld";
            }

            set
            {
                Properties["F1Name"] = value;
            }
        }

        /// <summary>
        /// The Action, DiceAmount and Retrigger values of each numbered set default independently:
        /// set 1 to 0, 0, true; set 2 to 1, 1, false; set 3 to 1, 0, false.
        /// </summary>
        public int F1Action
        {
            get
            {
                return Properties.ContainsKey("F1Action") ? (int)Properties["F1Action"] : 0;
            }

            set
            {
                Properties["F1Action"] = value;
            }
        }

        public int F1DiceAmount
        {
            get
            {
                return Properties.ContainsKey("F1DiceAmount") ? (int)Properties["F1DiceAmount"] : 0;
            }

            set
            {
                Properties["F1DiceAmount"] = value;
            }
        }

        public bool F1Retrigger
        {
            get
            {
                return Properties.ContainsKey("F1Retrigger") ? (bool)Properties["F1Retrigger"] : true;
            }

            set
            {
                Properties["F1Retrigger"] = value;
            }
        }

        public string F2Name
        {
            get
            {
                return Properties.ContainsKey("F2Name") ? Properties["F2Name"].ToString() : "Add 2";
            }

            set
            {
                Properties["F2Name"] = value;
            }
        }

        public int F2Action
        {
            get
            {
                return Properties.ContainsKey("F2Action") ? (int)Properties["F2Action"] : 1;
            }

            set
            {
                Properties["F2Action"] = value;
            }
        }

        public int F2DiceAmount
        {
            get
            {
                return Properties.ContainsKey("F2DiceAmount") ? (int)Properties["F2DiceAmount"] : 1;
            }

            set
            {
                Properties["F2DiceAmount"] = value;
            }
        }

        public bool F2Retrigger
        {
            get
            {
                return Properties.ContainsKey("F2Retrigger") ? (bool)Properties["F2Retrigger"] : false;
            }

            set
            {
                Properties["F2Retrigger"] = value;
            }
        }

        public string F3Name
        {
            get
            {
                return Properties.ContainsKey("F3Name") ? Properties["F3Name"].ToString() : "Add 1";
            }

            set
            {
                Properties["F3Name"] = value;
            }
        }

        public int F3Action
        {
            get
            {
                return Properties.ContainsKey("F3Action") ? (int)Properties["F3Action"] : 1;
            }

            set
            {
                Properties["F3Action"] = value;
            }
        }

        public int F3DiceAmount
        {
            get
            {
                return Properties.ContainsKey("F3DiceAmount") ? (int)Properties["F3DiceAmount"] : 0;
            }

            set
            {
                Properties["F3DiceAmount"] = value;
            }
        }

        public bool F3Retrigger
        {
            get
            {
                return Properties.ContainsKey("F3Retrigger") ? (bool)Properties["F3Retrigger"] : false;
            }

            set
            {
                Properties["F3Retrigger"] = value;
            }
        }

        //-----------Style stuff-------------//
        public string MainBackgroundColour
        {
            // The colour settings hold hex strings rather than Color values, and the constructor
            // passes them to Color.FromHex. The getters are cast to string, so any other stored
            // type throws.
            get
            {
                return Properties.ContainsKey("MainBackgroundColour") ? (string)Properties["MainBackgroundColour"] :
                    MainBackgroundColour_Default;
            }
            set
            {
                Properties["MainBackgroundColour"] = value;
            }
        }

        public string LabelColour
        {
            get
            {
                return Properties.ContainsKey("LabelColour") ? (string)Properties["LabelColour"] :
                    LabelColour_Default;
            }
            set
            {
                Properties["LabelColour"] = value;
            }
        }

        public string LabelTextColour
        {
            get
            {
                return Properties.ContainsKey("LabelTextColour") ? (string)Properties["LabelTextColour"] :
                    LabelTextColour_Default;
            }
            set
            {
                Properties["LabelTextColour"] = value;
            }
        }

        public string LabelBorderColour
        {
            get
            {
                return Properties.ContainsKey("LabelBorderColour") ? (string)Properties["LabelBorderColour"] :
                    LabelBorderColour_Default;
            }
            set
            {
                Properties["LabelBorderColour"] = value;
            }
        }

        public string StandardButtonColour
        {
            get
            {
                return Properties.ContainsKey("StandardButtonColour") ? (string)Properties["StandardButtonColour"] :
                    StandardButtonColour_Default;
            }
            set
            {
                Properties["StandardButtonColour"] = value;
            }
        }

        public string StandardButtonBorderColour
        {
            get
            {
                return Properties.ContainsKey("StandardButtonBorderColour") ? (string)Properties["StandardButtonBorderColour"] :
                    StandardButtonBorderColour_Default;
            }
            set
            {
                Properties["StandardButtonBorderColour"] = value;
            }
        }

        public string StandardButtonTextColour
        {
            get
            {
                return Properties.ContainsKey("StandardButtonTextColour") ? (string)Properties["StandardButtonTextColour"] :
                    StandardButtonTextColour_Default;
            }
            set
            {
                Properties["StandardButtonTextColour"] = value;
            }
        }

        public string HighlightButtonColour
        {
            get
            {
                return Properties.ContainsKey("HighlightButtonColour") ? (string)Properties["HighlightButtonColour"] :
                    HighlightButtonColour_Default;
            }
            set
            {
                Properties["HighlightButtonColour"] = value;
            }
        }

        public string HighlightButtonBorderColour
        {
            get
            {
                return Properties.ContainsKey("HighlightButtonBorderColour") ? (string)Properties["HighlightButtonBorderColour"] :
                    HighlightButtonBorderColour_Default;
            }
            set
            {
                Properties["HighlightButtonBorderColour"] = value;
            }
        }

        public string HighlightButtonTextColour
        {
            get
            {
                return Properties.ContainsKey("HighlightButtonTextColour") ? (string)Properties["HighlightButtonTextColour"] :
                    HighlightButtonTextColour_Default;
            }
            set
            {
                Properties["HighlightButtonTextColour"] = value;
            }
        }

        public string DiceColour
        {
            get
            {
                return Properties.ContainsKey("DiceColour") ? (string)Properties["DiceColour"] :
                    DiceColour_Default;
            }
            set
            {
                Properties["DiceColour"] = value;
            }
        }

        public string DiceBackgroundColour
        {
            get
            {
                return Properties.ContainsKey("DiceBackgroundColour") ? (string)Properties["DiceBackgroundColour"] :
                    DiceBackgroundColour_Default;
            }
            set
            {
                Properties["DiceBackgroundColour"] = value;
            }
        }

        public string DiceHighlightColour
        {
            get
            {
                return Properties.ContainsKey("DiceHighlightColour") ? (string)Properties["DiceHighlightColour"] :
                    DiceHighlightColour_Default;
            }
            set
            {
                Properties["DiceHighlightColour"] = value;
            }
        }

        public string RoundTextColour
        {
            get
            {
                return Properties.ContainsKey("RoundTextColour") ? (string)Properties["RoundTextColour"] :
                    RoundTextColour_Default;
            }
            set
            {
                Properties["RoundTextColour"] = value;
            }
        }

        public string RoundBackgroundColour
        {
            get
            {
                return Properties.ContainsKey("RoundBackgroundColour") ? (string)Properties["RoundBackgroundColour"] :
                    RoundBackgroundColour_Default;
            }
            set
            {
                Properties["RoundBackgroundColour"] = value;
            }
        }

        public string RoundBorderColour
        {
            get
            {
                return Properties.ContainsKey("RoundBorderColour") ? (string)Properties["RoundBorderColour"] :
                    RoundBorderColour_Default;
            }
            set
            {
                Properties["RoundBorderColour"] = value;
            }
        }

        public string DiceLabelLayout
        {
            get
            {
                // With no stored value this falls back to the DiceBackgroundColour property, not a
                // constant, so it follows a customised dice background until it is set itself.
                return Properties.ContainsKey("DiceLabelLayout") ? (string)Properties["DiceLabelLayout"] :
                    DiceBackgroundColour;
            }
            set
            {
                Properties["DiceLabelLayout"] = value;
            }
        }

        public string NavBarColour
        {
            get
            {
                return Properties.ContainsKey("NavBarColour") ? (string)Properties["NavBarColour"] :
                    NavBarColour_Default;
            }
            set
            {
                Properties["NavBarColour"] = value;
            }
        }

        public string NavTextColour
        {
            get
            {
                return Properties.ContainsKey("NavTextColour") ? (string)Properties["NavTextColour"] :
                    NavTextColour_Default;
            }
            set
            {
                Properties["NavTextColour"] = value;
            }
        }

        public string InfoTextColour
        {
            get
            {
                // The fallback is the LabelTextColour_Default constant, not the LabelTextColour
                // property, so changing the label text colour leaves this and RoundInfoTextColour
                // unchanged until they are set.
                return Properties.ContainsKey("InfoTextColour") ? (string)Properties["InfoTextColour"] :
                    LabelTextColour_Default;
            }
            set
            {
                Properties["InfoTextColour"] = value;
            }
        }

        public string RoundInfoTextColour
        {
            get
            {
                return Properties.ContainsKey("RoundInfoTextColour") ? (string)Properties["RoundInfoTextColour"] :
                    LabelTextColour_Default;
            }
            set
            {
                Properties["RoundInfoTextColour"] = value;
            }
        }

        //----------spindown stuff-----------------//
        public string SpindownNameP1
        {
            // The names default to "Player1" and "Player2", and each count defaults to 20. Each
            // player's name and count sit under separate keys, so the two players never share
            // state.
            get
            {
                return Properties.ContainsKey("SpindownNameP1") ? (string)Properties["SpindownNameP1"] :
                    "Player1";
            }
            set
            {
                Properties["SpindownNameP1"] = value;
            }
        }

        public string SpindownNameP2
        {
            get
            {
                return Properties.ContainsKey("SpindownNameP2") ? (string)Properties["SpindownNameP2"] :
                    "Player2";
            }
            set
            {
                Properties["SpindownNameP2"] = value;
            }
        }

        public int SpindownCountP1
        {
            get
            {
                return Properties.ContainsKey("SpindownCountP1") ? (int)Properties["SpindownCountP1"] :
                    20;
            }
            set
            {
                Properties["SpindownCountP1"] = value;
            }
        }

        public int SpindownCountP2
        {
            get
            {
                return Properties.ContainsKey("SpindownCountP2") ? (int)Properties["SpindownCountP2"] :
                    20;
            }
            set
            {
                Properties["SpindownCountP2"] = value;
            }
        }

        //-----------UI switches-----------------//
        public bool ShowDiceSums
        {
            // Defaults to true when unset.
            get
            {
                return Properties.ContainsKey("ShowDiceSums") ? (bool)Properties["ShowDiceSums"] :
                    true;
            }
            set
            {
                Properties["ShowDiceSums"] = value;
            }
        }


        public App()
        {            
            // Must run first so that XAML-declared resources exist before any settings or pages
            // are used.
            InitializeComponent();

            // Registered before any ad is requested, so that requests from these devices are
            // treated as test traffic by the ad plugin.
            var testDevices = new List<string>
            {
                "TEST_DEVICE_ID_1",
                "TEST_DEVICE_ID_2"
            };
            CrossMTAdmob.Current.TestDevices = testDevices;

            // Only Android and iOS are handled; other platforms leave AdTypeDict null.
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Xamarin.Forms.Device.Android:

                    // BANNER is 0, which gives the keys 0, 1 and 2; the later keys are written as
                    // bare numbers because AdType defines no constants for them.
                    AdTypeDict = new Dictionary<int, string>()
                    {
                        { AdType.BANNER ,  ABanner  },
                        { 1 , AInterstitial  },
                        { 2 , ARewarded }
                    };

                    break;
                case Xamarin.Forms.Device.iOS:

                    AdTypeDict = new Dictionary<int, string>()
                    {
                        { AdType.BANNER , IBanner  },
                        { 1 , IInterstitial  },
                        { 2 , IRewarded }
                    };

                    break;
            }

            // Without the upgrade, every stored colour is overwritten with its default on each
            // launch, so customised colours survive a restart only for users who bought the
            // upgrade.
            if (!UpgradePurchased)
            {
                ResetStyles();
            }

            // Must come after ResetStyles so that RollButtonStyle picks up the colours that will
            // actually be in effect.
            InitStyles();
       
            // The bar colours are read from the settings only now, after any reset, and
            // Color.FromHex converts the stored hex strings.
            MainPage = new NavigationPage(new Views.MainPage()) {                
                BarBackgroundColor = Color.FromHex(NavBarColour),
                BarTextColor = Color.FromHex(NavTextColour)
            };
                        
        }


        /// <summary>
        /// Writes all seventeen style defaults back into Application.Properties. It does not touch
        /// DiceLabelLayout, InfoTextColour or RoundInfoTextColour, so those keep any stored value.
        /// </summary>
        private void ResetStyles()
        {
            NavTextColour = NavTextColour_Default;
            NavBarColour = NavBarColour_Default;

            MainBackgroundColour = MainBackgroundColour_Default;
            RoundBackgroundColour = RoundBackgroundColour_Default;
            RoundTextColour = RoundTextColour_Default;
            RoundBorderColour = RoundBorderColour_Default;

            DiceColour = DiceColour_Default;
            DiceBackgroundColour = DiceBackgroundColour_Default;
            DiceHighlightColour = DiceHighlightColour_Default;

            StandardButtonColour = StandardButtonColour_Default;
            StandardButtonTextColour = StandardButtonTextColour_Default;
            StandardButtonBorderColour = StandardButtonBorderColour_Default;

            HighlightButtonColour = HighlightButtonColour_Default;
            HighlightButtonTextColour = HighlightButtonTextColour_Default;
            HighlightButtonBorderColour = HighlightButtonBorderColour_Default;

            LabelColour = LabelColour_Default;
            LabelTextColour = LabelTextColour_Default;
            LabelBorderColour = LabelBorderColour_Default;
        }
       
        /// <summary>
        /// Builds the roll button style from the three highlight colour settings, read once at the
        /// moment of the call.
        /// </summary>
        private void InitStyles()
        {
            RollButtonStyle = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter
                    { 
                        // The values are assigned as the stored hex strings rather than as Color
                        // values.
                        Property = Button.BackgroundColorProperty,
                        Value = HighlightButtonColour
                    },
                    new Setter
                    {
                        Property = Button.TextColorProperty,
                        Value = HighlightButtonTextColour
                    },
                    new Setter
                    {
                        Property = Button.BorderColorProperty,
                        Value = HighlightButtonBorderColour
                    },
                }
            };
        }

        /// <summary>
        /// Called when the app starts; nothing is done here, and the settings are read by the
        /// constructor instead.
        /// </summary>
        protected override void OnStart()
        {
            // Handle when your app starts            
        }

        /// <summary>
        /// Called when the app is backgrounded; it adds no work.
        /// </summary>
        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        /// <summary>
        /// Called when the app returns to the foreground; the styles are not rebuilt here.
        /// </summary>
        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }

    /// <summary>
    /// The keys of App.AdTypeDict.
    /// </summary>
    public static class AdType
    {
        /// <summary>
        /// The only named key; the interstitial and rewarded entries use the bare keys 1 and 2.
        /// </summary>
        public const int BANNER = 0;
    }

    /// <summary>
    /// Turns an enabled flag into an opacity.
    /// </summary>
    public class EnabledOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                // true gives fully opaque (1) and false gives half (0.5), both as float.
                return (bool)value ? 1f : 0.5f;
            }

            // Any non-bool value, including null, gives 0.3, which is fainter than the disabled
            // case.
            return 0.3f;
        }

        /// <summary>
        /// Throws because the binding must be one-way; a two-way binding would raise
        /// NotSupportedException on the first write back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Negates a bound bool.
    /// </summary>
    public class BoolInvertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool) value;
            }

            // A non-bool value, such as null, yields Color.Transparent's hex string instead of a
            // bool.
            return Color.Transparent.ToHex();
        }

        /// <summary>
        /// Throws in the same way as the other converters; the converter supports one-way bindings
        /// only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Passes a bool through for IsVisible-style bindings.
    /// </summary>
    public class EnabledVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                return (bool)value;
            }

            // Null or any non-bool value is treated as hidden.
            return false;
        }

        /// <summary>
        /// Throws, so the converter is restricted to one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
