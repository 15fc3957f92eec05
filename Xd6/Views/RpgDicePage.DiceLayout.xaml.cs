/*
 * Builds the dice-roller screen in code as one vertical stack whose children all read from vm. Die
 * buttons, the remove button and the discard controls send commands to vm. The dice list and
 * discard picker send the user's selection back to vm. A grid then shows totals and sums.
 */
using Plugin.MtAdmob;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Views {
    public partial class RpgDicePage : ContentPage {

        /// <summary>
        /// Fixes the result grid at seven rows, so indexes 0 through 6 of DiceTotals and DiceSums
        /// are shown.
        /// </summary>
        const int ResultRows = 7;

        // dice pool, discard controls and result table, all bound to the view model
        View BuildDiceLayout() {
            // Children added below inherit this binding context, so every binding path here
            // resolves against vm.
            var layout = new StackLayout { BindingContext = vm };

            // buttons that add a die to the pool
            var diceButtons = new StackLayout { Orientation = StackOrientation.Horizontal };
            foreach (var die in new[] { "d4", "d6", "d8", "d10", "d00", "d12", "d20", "d100", "dF" }) {
                // The die name is both label and command parameter, so AddToDiceList receives
                // strings such as "d20".
                var dieButton = new Button { Text = die, CommandParameter = die };
                dieButton.SetBinding(Button.CommandProperty, "AddToDiceList");
                diceButtons.Children.Add(dieButton);
            }
            layout.Children.Add(diceButtons);

            var removeButton = new Button { Text = "Remove" };
            removeButton.SetBinding(Button.CommandProperty, "RemoveDice");
            layout.Children.Add(removeButton);

            var diceList = new ListView();
            diceList.SetBinding(ListView.ItemsSourceProperty, "DiceList");
            // TwoWay sends the tapped row back to SelectedItem.
            diceList.SetBinding(ListView.SelectedItemProperty, "SelectedItem", BindingMode.TwoWay);
            layout.Children.Add(diceList);

            // discard settings
            var discardPicker = new Picker();
            discardPicker.SetBinding(Picker.ItemsSourceProperty, "DiscardTypes");
            // TwoWay stores the user's choice in SelectedDiscardType rather than only displaying
            // it.
            discardPicker.SetBinding(Picker.SelectedItemProperty, "SelectedDiscardType", BindingMode.TwoWay);
            layout.Children.Add(discardPicker);

            var discardRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            var discardDownButton = new Button { Text = "-" };
            discardDownButton.SetBinding(Button.CommandProperty, "DiscardDown");
            discardRow.Children.Add(discardDownButton);
            var discardUpButton = new Button { Text = "+" };
            discardUpButton.SetBinding(Button.CommandProperty, "DiscardUp");
            discardRow.Children.Add(discardUpButton);
            var discardAmountLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
            discardAmountLabel.SetBinding(Label.TextProperty, "DiscardAmount");
            discardRow.Children.Add(discardAmountLabel);
            var discardButton = new Button { Text = "Discard" };
            discardButton.SetBinding(Button.CommandProperty, "DiscardDice");
            discardRow.Children.Add(discardButton);
            layout.Children.Add(discardRow);

            // totals and sums per row
            var results = new Grid();
            // Children.Add takes column then row, so totals go in column 0 and sums in column 1.
            // For example, row 3 binds DiceTotals[3] and DiceSums[3].
            for (int row = 0; row < ResultRows; row++) {
                var totalLabel = new Label();
                totalLabel.SetBinding(Label.TextProperty, $"DiceTotals[{row}]");
                results.Children.Add(totalLabel, 0, row);

                var sumLabel = new Label();
                sumLabel.SetBinding(Label.TextProperty, $"DiceSums[{row}]");
                results.Children.Add(sumLabel, 1, row);
            }
            layout.Children.Add(results);

            return layout;
        }
    }
}
