using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Options
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AdvancedOptions : ContentPage
	{
        #region fields
        private Stepper MaxRoundStepper;
        #endregion

        #region constructors
		#endregion

		#region private methods
        /// <summary>
        /// Every binding is by property name only, so the view model must expose R1–R5 and F1–F3
        /// properties with matching names.
        /// </summary>
        private void InitializeComponent()
        {
            var layout = new StackLayout { Padding = 10 };

            var maxRoundLabel = new Label();
            maxRoundLabel.SetBinding(Label.TextProperty, nameof(AdvancedOptionsViewModel.MaxRounds));
            layout.Children.Add(maxRoundLabel);

            MaxRoundStepper = new Stepper();
            MaxRoundStepper.SetBinding(Stepper.ValueProperty, nameof(AdvancedOptionsViewModel.MaxRounds));
            layout.Children.Add(MaxRoundStepper);

            for (int round = 1; round <= 5; round++)
            {
                var titleEntry = new Entry();
                titleEntry.SetBinding(Entry.TextProperty, $"R{round}Title");
                layout.Children.Add(titleEntry);
            }

            var autoRoundSwitch = new Switch();
            autoRoundSwitch.SetBinding(Switch.IsToggledProperty, nameof(AdvancedOptionsViewModel.AutoRoundSwitch));
            layout.Children.Add(autoRoundSwitch);

            for (int round = 1; round <= 5; round++)
            {
                var roundRow = new StackLayout { Orientation = StackOrientation.Horizontal };

                var roundLabel = new Label { VerticalOptions = LayoutOptions.Center };
                roundLabel.SetBinding(Label.TextProperty, $"R{round}Title");
                roundRow.Children.Add(roundLabel);

                var roundSwitch = new Switch { HorizontalOptions = LayoutOptions.EndAndExpand };
                roundSwitch.SetBinding(Switch.IsToggledProperty, $"R{round}Switch");
                roundRow.Children.Add(roundSwitch);

                layout.Children.Add(roundRow);
            }

            for (int function = 1; function <= 3; function++)
            {
                var nameEntry = new Entry();
                nameEntry.SetBinding(Entry.TextProperty, $"F{function}Name");
                layout.Children.Add(nameEntry);

                var actionPicker = new Picker();
                actionPicker.SetBinding(Picker.SelectedIndexProperty, $"F{function}Action");
                layout.Children.Add(actionPicker);

                var diceAmountStepper = new Stepper();
                diceAmountStepper.SetBinding(Stepper.ValueProperty, $"F{function}DiceAmount");
                layout.Children.Add(diceAmountStepper);

                var retriggerSwitch = new Switch();
                retriggerSwitch.SetBinding(Switch.IsToggledProperty, $"F{function}Retrigger");
                retriggerSwitch.SetBinding(VisualElement.IsVisibleProperty, $"F{function}RetrigVisible");
                layout.Children.Add(retriggerSwitch);
            }

            Content = new ScrollView { Content = layout };
        }
		#endregion
	}
}
