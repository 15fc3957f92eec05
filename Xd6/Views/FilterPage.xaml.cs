/*
 * Runs one dice filter round on screen. The constructor creates a FilterViewModel, binds six dice
 * labels' text and opacity to indexed view-model values, wires the roll button to its command and
 * passes dice selection to the view model. A banner ad view is added unless the ad preference is
 * "Hide". OnSizeAllocated sizes the dice once a real width exists and sets the ad area's
 * visibility.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPage : ContentPage
    {
        public FilterPage()
        {
			InitializeComponent ();
            // Every path binding below resolves against this view model; a path such as
            // "DiceLabels[0]" reads element 0 of that collection.
            BindingContext = new FilterViewModel();
            dice1label.SetBinding(Label.TextProperty, "DiceLabels[0]");
            dice2label.SetBinding(Label.TextProperty, "DiceLabels[1]");
            dice3label.SetBinding(Label.TextProperty, "DiceLabels[2]");
            dice4label.SetBinding(Label.TextProperty, "DiceLabels[3]");
            dice5label.SetBinding(Label.TextProperty, "DiceLabels[4]");
            dice6label.SetBinding(Label.TextProperty, "DiceLabels[5]");
            dice1label.SetBinding(VisualElement.OpacityProperty, "DiceLabelsOpacity[0]");
            dice2label.SetBinding(VisualElement.OpacityProperty, "DiceLabelsOpacity[1]");
            dice3label.SetBinding(VisualElement.OpacityProperty, "DiceLabelsOpacity[2]");
            dice4label.SetBinding(VisualElement.OpacityProperty, "DiceLabelsOpacity[3]");
            dice5label.SetBinding(VisualElement.OpacityProperty, "DiceLabelsOpacity[4]");
            dice6label.SetBinding(VisualElement.OpacityProperty, "DiceLabelsOpacity[5]");
            RollButton.SetBinding(Button.CommandProperty, "FunctionReRoll");
            // The value fills the format's placeholder, so a RoundLabelText of 3 shows "Filter
            // Round 3".
            RoundLabel.SetBinding(Label.TextProperty, "RoundLabelText", stringFormat: "Filter Round {0}");
            TotalsLabel.SetBinding(Label.TextProperty, "StartTotal");
            modValueLabel.SetBinding(Label.TextProperty, "ModValue");
            missLabel.SetBinding(Label.TextProperty, "MissLabelText", stringFormat: "Multiples of {0}");
            nextLabel.SetBinding(Label.TextProperty, "NextTotal", stringFormat: "The new filter is {0}");

            // The view model acts on the faces whose dice are selected.
            diceViewManager.SetSelectable(true);
            // Each touch hands over the whole current selection from the dice view manager, not
            // just the die that changed.
            diceViewManager.DiceTouched += (s, e) => ViewModel.SelectedDice = diceViewManager.SelectedStatus();

            // The ad view is created only here, so changing the preference later does not add one.
            if (ViewModel.AdLayoutPreference != "Hide")
            {
                AdLayout.Children.Add(new MarcTron.Plugin.Controls.MTAdView
                {
                    AdsId = ((App)Application.Current).AdTypeDict[AdType.BANNER]
                });
            }
         }
         
        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            // Layout can report a width of zero or less before the page is measured, so the dice
            // are sized only for a positive width.
            if (width > 0) {
				diceViewManager.SetDice(width);
                // Only "Hide" hides the ad area; "Top" and any other value show it.
                if (ViewModel.AdLayoutPreference == "Hide") {
                    AdLayout.IsVisible = false;
                } else if (ViewModel.AdLayoutPreference == "Top") {
                    AdLayout.IsVisible = true;
                } else {
                    AdLayout.IsVisible = true;
                }
			 }
        }
    }
}
