/*
 * Builds the advanced options page in code as a settings TableView whose controls bind by
 * property-name strings to an AdvancedOptionsViewModel, set as the page's BindingContext.
 * InitializeComponent lays out the round options and the per-round auto switch grid. It then adds
 * three function sections that CreateFunctionSection builds from the prefixes F1, F2 and F3.
 */
using Xamarin.Forms;
using Xd6.ViewModels;

namespace Xd6.Options
{
    public partial class AdvancedOptions : ContentPage
    {
        /// <summary>
        /// The round name entries and the auto-switch row labels both bind to R1Title through
        /// R5Title, so each switch row shows the title entered for its round.
        /// </summary>
        private void InitializeComponent()
        {
            MaxRoundStepper = new Stepper
            {
                Minimum = 1.0,
                Maximum = 5.0,
                Increment = 1.0,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            BindingContext = new AdvancedOptionsViewModel();

            Style optionsLabelStyle = (Style)Application.Current.Resources["OptionsLabelStyle"];

            // Round options: maximum rounds and round names
            Grid maxRoundsGrid = new Grid();
            maxRoundsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            maxRoundsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Label maxRoundsLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            maxRoundsLabel.SetBinding(Label.TextProperty, "MaxRounds", stringFormat: "Max number of rounds: {0}");
            maxRoundsGrid.Children.Add(maxRoundsLabel, 0, 0);

            MaxRoundStepper.SetBinding(Stepper.ValueProperty, "MaxRounds");
            maxRoundsGrid.Children.Add(MaxRoundStepper, 1, 0);

            Grid roundNamesGrid = new Grid();
            for (int row = 0; row < 6; row++)
            {
                roundNamesGrid.RowDefinitions.Add(new RowDefinition());
            }
            roundNamesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            roundNamesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            for (int round = 1; round <= 5; round++)
            {
                Label nameLabel = new Label
                {
                    Text = "Round" + round + " Name",
                    Style = optionsLabelStyle
                };
                roundNamesGrid.Children.Add(nameLabel, 0, round - 1);

                Entry nameEntry = new Entry();
                nameEntry.SetBinding(Entry.TextProperty, "R" + round + "Title");
                nameEntry.PropertyChanged += Value_Changed;
                roundNamesGrid.Children.Add(nameEntry, 1, round - 1);
            }

            StackLayout roundOptionsLayout = new StackLayout { Margin = new Thickness(10.0) };
            roundOptionsLayout.Children.Add(maxRoundsGrid);
            roundOptionsLayout.Children.Add(roundNamesGrid);

            TableSection roundOptionsSection = new TableSection("Round Options")
            {
                new ViewCell { View = roundOptionsLayout }
            };

            // Automatic round switch
            Grid autoSwitchGrid = new Grid { Margin = new Thickness(10.0) };
            for (int row = 0; row < 7; row++)
            {
                autoSwitchGrid.RowDefinitions.Add(new RowDefinition());
            }
            autoSwitchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            autoSwitchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Label autoRoundSwitchLabel = new Label
            {
                Text = "Enable Auto Switch",
                Style = optionsLabelStyle
            };
            autoSwitchGrid.Children.Add(autoRoundSwitchLabel, 0, 0);

            Switch autoRoundSwitch = new Switch();
            autoRoundSwitch.SetBinding(Switch.IsToggledProperty, "AutoRoundSwitch");
            autoSwitchGrid.Children.Add(autoRoundSwitch, 1, 0);

            Label autoSwitchHintLabel = new Label
            {
                Text = "Off=Keep Higher  On=Discard Higher",
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumnSpan(autoSwitchHintLabel, 2);
            autoSwitchGrid.Children.Add(autoSwitchHintLabel, 0, 1);

            for (int round = 1; round <= 5; round++)
            {
                Label roundTitleLabel = new Label();
                roundTitleLabel.SetBinding(Label.TextProperty, "R" + round + "Title");
                autoSwitchGrid.Children.Add(roundTitleLabel, 0, round + 1);

                Switch roundSwitch = new Switch();
                roundSwitch.SetBinding(Switch.IsToggledProperty, "R" + round + "Switch");
                autoSwitchGrid.Children.Add(roundSwitch, 1, round + 1);
            }

            TableSection autoSwitchSection = new TableSection("Round Filter Auto Switch")
            {
                new ViewCell { View = autoSwitchGrid }
            };

            TableView tableView = new TableView
            {
                Intent = TableIntent.Settings,
                Style = (Style)Application.Current.Resources["OptionsTableBgStyle"],
                HasUnevenRows = true,
                Root = new TableRoot
                {
                    roundOptionsSection,
                    autoSwitchSection,
                    CreateFunctionSection("F1", optionsLabelStyle),
                    CreateFunctionSection("F2", optionsLabelStyle),
                    CreateFunctionSection("F3", optionsLabelStyle)
                }
            };

            Content = tableView;
        }

        /// <summary>
        /// The prefix is prepended to every binding path, so "F2" binds F2Name, F2Action,
        /// F2DiceAmount, F2Retrigger and F2RetrigVisible.
        /// </summary>
        private static TableSection CreateFunctionSection(string function, Style labelStyle)
        {
            Grid grid = new Grid { Margin = new Thickness(10.0) };
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Label nameLabel = new Label
            {
                Text = "Function Name",
                Style = labelStyle
            };
            grid.Children.Add(nameLabel, 0, 0);

            Entry nameEntry = new Entry();
            nameEntry.SetBinding(Entry.TextProperty, function + "Name");
            grid.Children.Add(nameEntry, 1, 0);

            Picker actionPicker = new Picker
            {
                Title = "do",
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // SelectedIndex is bound, so the view model stores a zero-based index: 0 means "Roll
            // Additional" and 1 means "Add to Pass".
            actionPicker.SetBinding(Picker.SelectedIndexProperty, function + "Action");
            actionPicker.Items.Add("Roll Additional");
            actionPicker.Items.Add("Add to Pass");
            grid.Children.Add(actionPicker, 0, 1);

            Picker diceAmountPicker = new Picker
            {
                Title = "quantity dice",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Because the index is stored, a value of 2 selects "3", which is one less than the
            // dice count.
            diceAmountPicker.SetBinding(Picker.SelectedIndexProperty, function + "DiceAmount");
            diceAmountPicker.Items.Add("1");
            diceAmountPicker.Items.Add("2");
            diceAmountPicker.Items.Add("3");
            diceAmountPicker.Items.Add("4");
            diceAmountPicker.Items.Add("5");
            diceAmountPicker.Items.Add("6");
            grid.Children.Add(diceAmountPicker, 1, 1);

            Label retriggerLabel = new Label
            {
                Text = "Re-trigger for new dice",
                Style = labelStyle
            };
            grid.Children.Add(retriggerLabel, 0, 2);

            Switch retriggerSwitch = new Switch { HorizontalOptions = LayoutOptions.End };
            retriggerSwitch.SetBinding(Switch.IsToggledProperty, function + "Retrigger");
            // IsEnabled is bound one way, so when the view model value is false the switch stays
            // on screen but cannot be toggled.
            retriggerSwitch.SetBinding(VisualElement.IsEnabledProperty, function + "RetrigVisible", BindingMode.OneWay);
            grid.Children.Add(retriggerSwitch, 1, 2);

            return new TableSection(function)
            {
                new ViewCell { View = grid }
            };
        }
    }
}
