using Plugin.MtAdmob;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RpgDicePage : ContentPage {

        /// <summary>
        /// Number of result rows the table builds. Each row binds to the same index in DiceTotals
        /// and DiceSums, so both must be indexable up to ResultRows - 1.
        /// </summary>
        const int ResultRows = 7;

        public RpgDicePage() {
            InitializeComponent();

            // bind commands for clicking dice
            vm.d4.Parent = vm;
            vm.d4k3.Parent = vm;
            vm.d6.Parent = vm;
            vm.d8.Parent = vm;
            vm.dd.Parent = vm;
            vm.dh.Parent = vm;
            vm.d10.Parent = vm;
            vm.d00.Parent = vm;
            vm.d12.Parent = vm;
            vm.d20.Parent = vm;
            vm.d100.Parent = vm;

            vm.d000.Parent = vm;
            vm.d000C.Parent = vm;
            vm.d00C.Parent = vm;
            vm.dC.Parent = vm;
            vm.d10C.Parent = vm;
            vm.dCC.Parent = vm;

            vm.ddC.Parent = vm;
            vm.d100C.Parent = vm;
            vm.d1000.Parent = vm;
            vm.d1000C.Parent = vm;
            vm.dF.Parent = vm;

            // All dice share one handler, so a click is told apart only by the die that raised it,
            // not by the command.
            vm.d4ClickCommand = vm.AddToDiceList;
            vm.d4k3ClickCommand = vm.AddToDiceList;
            vm.d6ClickCommand = vm.AddToDiceList;
            vm.d8ClickCommand = vm.AddToDiceList;
            vm.ddClickCommand = vm.AddToDiceList;
            vm.dhClickCommand = vm.AddToDiceList;
            vm.d10ClickCommand = vm.AddToDiceList;
            vm.d00ClickCommand = vm.AddToDiceList;
            vm.d12ClickCommand = vm.AddToDiceList;
            vm.d20ClickCommand = vm.AddToDiceList;
            vm.d100ClickCommand = vm.AddToDiceList;

            vm.d000ClickCommand = vm.AddToDiceList;
            vm.d000CClickCommand = vm.AddToDiceList;
            vm.d00CClickCommand = vm.AddToDiceList;
            vm.dCClickCommand = vm.AddToDiceList;
            vm.d10CClickCommand = vm.AddToDiceList;
            vm.dCCClickCommand = vm.AddToDiceList;

            vm.ddCClickCommand = vm.AddToDiceList;
            vm.d100CClickCommand = vm.AddToDiceList;
            vm.d1000ClickCommand = vm.AddToDiceList;
            vm.d1000CClickCommand = vm.AddToDiceList;
            vm.dFClickCommand = vm.AddToDiceList;
        }

        // dice pool, discard controls and result table, all bound to the view model
        View BuildDiceLayout() {
            // Setting BindingContext on the root lets every child binding below resolve by path
            // name against vm without its own context.
            var layout = new StackLayout { BindingContext = vm };

            // buttons that add a die to the pool
            var diceButtons = new StackLayout { Orientation = StackOrientation.Horizontal };
            foreach (var die in new[] { "d4", "d6", "d8", "d10", "d00", "d12", "d20", "d100", "dF" }) {
                // The die name travels as the command parameter, so this text must match what
                // AddToDiceList expects for that die.
                var dieButton = new Button { Text = die, CommandParameter = die };
                // Binding by path string means a renamed property fails silently at runtime and
                // the button simply does nothing.
                dieButton.SetBinding(Button.CommandProperty, "AddToDiceList");
                diceButtons.Children.Add(dieButton);
            }
            layout.Children.Add(diceButtons);

            var removeButton = new Button { Text = "Remove" };
            removeButton.SetBinding(Button.CommandProperty, "RemoveDice");
            layout.Children.Add(removeButton);

            var diceList = new ListView();
            diceList.SetBinding(ListView.ItemsSourceProperty, "DiceList");
            // Two-way so that a row tapped in the list is written back to SelectedItem on the view
            // model.
            diceList.SetBinding(ListView.SelectedItemProperty, "SelectedItem", BindingMode.TwoWay);
            layout.Children.Add(diceList);

            // discard settings
            var discardPicker = new Picker();
            discardPicker.SetBinding(Picker.ItemsSourceProperty, "DiscardTypes");
            // Two-way so that a choice made in the picker is written back to SelectedDiscardType.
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
            for (int row = 0; row < ResultRows; row++) {
                var totalLabel = new Label();
                // Indexer path, for example DiceTotals[3] for row 3; column 0 holds totals and
                // column 1 holds sums.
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
