/*
 * Runs the keypad screen where a dice count is typed and rolled. Digit keys build the count in
 * EntryLabel, up to three digits. Roll fills a DiceManager with that many dice, and the sum
 * commands replace the entry with a rolled sum. GoToFilter hands the per-face counts to the filter
 * page. After each command, Update derives the Roll and Filter button states from the entry text
 * and the manager's dice count.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xd6.Lib;
using Xd6.Lib.Enums;
using Xd6.Lib.Models.Logs;
using Xd6.Views;

namespace Xd6.ViewModels
{
    public class KeypadViewModel : BaseViewModel
    {
        private DiceManager _diceManager;
        private string _entryLabel;
        private bool _filterButtonEnabled;
        private bool _rollButtonEnabled;
        private string _sumTotal;
        App app;
        private List<string> _diceLabels = new List<string>(6);

        public KeypadViewModel()
        {
            app = (App)Application.Current;
            _diceManager = new DiceManager();
            EntryLabel = "";
            UpdateDiceLabels();
        }

        #region PROPERTIES

        public string EntryLabel
        {
            get => _entryLabel;
            set
            {
                _entryLabel = value;
                OnPropertyChanged(nameof(EntryLabel));
            }
        }

        public bool RollButtonEnabled
        {
            get => _rollButtonEnabled;
            set
            {
                _rollButtonEnabled = value;
                OnPropertyChanged(nameof(RollButtonEnabled));
            }
        }

        public bool FilterButtonEnabled
        {
            get => _filterButtonEnabled;
            set
            {
                _filterButtonEnabled = value;
                OnPropertyChanged(nameof(FilterButtonEnabled));
            }
        }

        /// <summary>
        /// The getter ignores the stored sum while app.ShowDiceSums is off, showing a fixed prompt
        /// instead. The stored value is still kept for when the setting is on.
        /// </summary>
        public string SumTotal
        {
            get
            {
                return app.ShowDiceSums ? "Sum Total: " + _sumTotal : "Total Dice (1-999)";
            }
            set
            {
                _sumTotal = value;
                OnPropertyChanged(nameof(SumTotal));
            }
        }

        public List<string> DiceLabels
        {
            get => _diceLabels;
            set
            {
                _diceLabels = value;
                OnPropertyChanged(nameof(DiceLabels));
            }
        }

        #endregion

        /// <summary>
        /// Brings the screen back to an empty entry and no dice through ClearEntry, then refreshes
        /// labels and button states.
        /// </summary>
        public Command Init
        {
            get
            {
                return new Command(() =>
                {
                    ClearEntry.Execute(null);
                    UpdateDiceLabels();
                    Update();
                });
            }
        }

        #region COMMANDS

        public Command<string> NumberKeySelected
        {
            get
            {
                return new Command<string>(s =>
                {
                    // Non-numeric parameters are ignored, but Update still runs.
                    if (int.TryParse(s, out var value))
                    {
                        AddToEntry(value);
                    }

                    Update();
                });
            }
        }

        public Command RollButtonSelected
        {
            get
            {
                return new Command(() =>
                {
                    _diceManager.ClearList();
                    // Entry text that does not parse gives a count of 0.
                    _diceManager.InitDice(DICE_TYPES.D_ADV, int.TryParse(EntryLabel, out var entry) ? entry : 0);
                    _diceManager.AddDiceLog($"Rolled {_diceManager.GetTotalDice()} Dice",
                        app.R1Title, new DiceActionIcons(), false);
                    UpdateDiceLabels();
                    UpdateSumTotals();
                    FilterButtonEnabled = _diceManager.GetTotalDice() > 0;
                    Update();
                });
            }
        }

        /// <summary>
        /// The rolled sum becomes the entry, so the roll button enables whenever that sum is above
        /// 0. The three-digit limit in AddToEntry does not apply here.
        /// </summary>
        public Command RollSumD6
        {
            get
            {
                return new Command(() =>
                {
                    EntryLabel = _diceManager.SumDice().ToString();
                    UpdateDiceLabels();
                    UpdateSumTotals();
                    Update();
                });
            }
        }

        public Command RollSumD3
        {
            get
            {
                return new Command(() =>
                {
                    EntryLabel = _diceManager.SumDiceD3().ToString();
                    UpdateDiceLabels();
                    UpdateSumTotals();
                    Update();
                });
            }
        }

        public Command ClearEntry
        {
            get
            {
                return new Command(() =>
                {
                    EntryLabel = string.Empty;
                    SumTotal = string.Empty;
                    _diceManager.ClearList();
                    UpdateDiceLabels();
                    Update();
                });
            }
        }

        /// <summary>
        /// An empty entry is left as it is.
        /// </summary>
        public Command DeleteEntry
        {
            get
            {
                return new Command(() =>
                {
                    if (EntryLabel.Length > 0) EntryLabel = EntryLabel.Remove(EntryLabel.Length - 1);
                    Update();
                });
            }
        }

        public Command Reset
        {
            get
            {
                return new Command(() =>
                {
                    FilterButtonEnabled = false;
                    RollButtonEnabled = false;
                    EntryLabel = "";
                    ClearEntry.Execute(null);
                    Update();
                });
            }
        }

        /// <summary>
        /// Navigates only when the manager holds dice. It stores the count in app.DiceCount and
        /// passes GetTotalInts as the navigation parameter, which FilterViewModel reads as an
        /// int[].
        /// </summary>
        public Command GoToFilter
        {
            get
            {
                return new Command(async () =>
                {
                    if (_diceManager.GetTotalDice() > 0)
                    {
                        app.DiceCount = _diceManager.GetTotalDice();
                        await NavigateTo<FilterPage>(_diceManager.GetTotalInts());
                    }
                });
            }
        }

        #endregion COMMANDS

        private void UpdateDiceLabels()
        {
            DiceLabels = _diceManager.GetTotals();
        }

        private void UpdateSumTotals()
        {
            SumTotal = _diceManager.SumDice().ToString();
        }

        /// <summary>
        /// Leading zeros are stripped before each digit is added, and digits are added only while
        /// the entry is shorter than three characters. For example, "0" then 7 gives "7", "12" then
        /// 3 gives "123", and "123" then 4 stays "123".
        /// </summary>
        private void AddToEntry(int number)
        {
            if (EntryLabel.Length > 0) EntryLabel = EntryLabel.TrimStart('0');
            if (EntryLabel.Length < 3) EntryLabel += number.ToString();
        }

        private void Update()
        {
            // A failed parse leaves diceTotal at 0, so an empty entry disables Roll.
            int.TryParse(EntryLabel, out var diceTotal);

            RollButtonEnabled = diceTotal > 0;
            FilterButtonEnabled = _diceManager.GetTotalDice() > 0;
        }
    }
}
