/*
 * Drives the screen that filters a set of rolled dice. It takes per-face dice counts from NavParam
 * as an int[], wraps them in a DiceManagerAdv, and exposes bindable properties and commands for
 * the view. Each command changes the manager (roll, discard by value, mod up or down, the three
 * function buttons, discard, reroll, undo), usually writes a log line through AddDiceLog, and then
 * calls Update. Update reads the manager again and republishes the labels, totals, round name,
 * button states and newest log entry. SelectedDice holds the view's face selection, and RoundNames
 * and RoundStates map round indexes 0 to 4 to the app's round titles and switches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xd6.Lib;
using Xd6.Lib.Enums;
using Xd6.Lib.Models.Logs;
using Xd6.Lib.Repositories;
using Xd6.Logs;

namespace Xd6.ViewModels
{
    public class FilterViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only when NavParam is an int[]. Update and every command read it.
        /// </summary>
        private DiceManagerAdv _diceManagerAdv;
        private bool _discardButtonEnabled;
        private bool _keepButtonEnabled;
        private string _missLabelText;
        private bool _modButtonsEnabled;
        private bool _modMinusEnabled;
        private bool _modPlusEnabled;
        private string _modValueText;

        private string _nextTotal;
        private bool _plusButtonsEnabled;
        private bool _rollButtonEnabled;

        /// <summary>
        /// Index i stands for face i + 1. The view sets the flags. No command here clears them, so
        /// a selection carries over to the next action.
        /// </summary>
        public bool[] SelectedDice { get; set; } = new bool[6];

        /// <summary>
        /// "Hide" while no ads are due: the upgrade is bought or a reward has not expired.
        /// </summary>
        public string AdLayoutPreference => app.UpgradePurchased || !app.RewardExpired ? "Hide" : "Show";

        /// <summary>
        /// Only read in Update, to show the newest log entry.
        /// </summary>
        private DiceLogRepository _diceLogManager;
        private string _rollButtonText;
        private bool _roundDiscard;
        private string _roundLabelText;
        private string _startTotal;
        private bool _undoButtonEnabled;
        App app;
        /// <summary>
        /// The capacity argument does not add items. These lists start empty until the constructor
        /// or Update fills them.
        /// </summary>
        private List<string> _diceLabels = new List<string>(6);
        private List<double> _diceLabelsOpacity = new List<double>(6);
        private List<string> _fButtonText = new List<string>(3);
        /// <summary>
        /// Only keys 0 to 4 exist. The indexer lookups in the commands need RoundNumber in that
        /// range, while Update falls back to "Round".
        /// </summary>
        Dictionary<int, string> RoundNames;
        Dictionary<int, bool> RoundStates;
        private bool autoIncrementHWS = true;
        Color missTextColor = Color.Red;

        public FilterViewModel()
        {
            app = (App)Application.Current;

            // The as cast gives null both when NavParam is missing and when it has another type.
            var totalDice = NavParam as int[];

            if (totalDice != null)
            {
                _diceManagerAdv = new DiceManagerAdv(totalDice, app.MaxRounds);

                StartTotal = _diceManagerAdv.GetTotalDice().ToString();
                FButtonText = new List<string>() { app.F1Name, app.F2Name, app.F3Name };
                RollButtonText = "Roll Dice";
                // Update writes DiceLabelsOpacity by index, so these six entries must exist before
                // the Update call below.
                DiceLabelsOpacity = new List<double>() { 1, 1, 1, 1, 1, 1 };
                RoundNames = new Dictionary<int, string>() { { 0, app.R1Title }, { 1, app.R2Title }, { 2, app.R3Title }, { 3, app.R4Title }, { 4, app.R5Title } };
                RoundStates = new Dictionary<int, bool>() { { 0, app.R1Switch }, { 1, app.R2Switch }, { 2, app.R3Switch }, { 3, app.R4Switch }, { 4, app.R5Switch } };
                ModPlusEnabled = true;
                ModMinusEnabled = true;
                DiscardButtonEnabled = true;
                KeepButtonEnabled = true;
                PlusButtonsEnabled = true;
                ModButtonsEnabled = true;

                // While the auto switch is on, each round's switch picks its starting filter mode:
                // on means discard, off means keep.
                if (app.AutoRoundSwitch)
                    _diceManagerAdv.FilterState = RoundStates[0] ? FILTER_STATES.ROUND_DISCARD : FILTER_STATES.ROUND_KEEP;

                _diceLogManager = new DiceLogRepository();
                Update();
            }
            else
            {
                // In this branch no manager, names or repository are created, so the view is only
                // navigated away from.
                Task.Run(NavigateBack);
            }
        }

        /// <summary>
        /// Every property below follows this pattern: the setter stores the value and raises
        /// PropertyChanged under the property's own name, even when the value has not changed.
        /// </summary>
        public List<string> DiceLabels
        {
            get => _diceLabels;
            set
            {
                _diceLabels = value;
                OnPropertyChanged(nameof(DiceLabels));
            }
        }

        public bool PlusButtonsEnabled
        {
            get => _plusButtonsEnabled;
            set
            {
                _plusButtonsEnabled = value;
                OnPropertyChanged(nameof(PlusButtonsEnabled));
            }
        }

        public bool ModButtonsEnabled
        {
            get => _modButtonsEnabled;
            set
            {
                _modButtonsEnabled = value;
                OnPropertyChanged(nameof(ModButtonsEnabled));
            }
        }

        public bool ModPlusEnabled
        {
            get => _modPlusEnabled;
            set
            {
                _modPlusEnabled = value;
                OnPropertyChanged(nameof(ModPlusEnabled));
            }
        }

        public bool ModMinusEnabled
        {
            get => _modMinusEnabled;
            set
            {
                _modMinusEnabled = value;
                OnPropertyChanged(nameof(ModMinusEnabled));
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

        public bool UndoButtonEnabled
        {
            get => _undoButtonEnabled;
            set
            {
                _undoButtonEnabled = value;
                OnPropertyChanged(nameof(UndoButtonEnabled));
            }
        }

        public string MissLabelText
        {
            get => _missLabelText;
            set
            {
                _missLabelText = value;
                OnPropertyChanged(nameof(MissLabelText));
            }
        }

        public string ModValue
        {
            get => _modValueText;
            set
            {
                _modValueText = value;
                OnPropertyChanged(nameof(ModValue));
            }
        }

        public string StartTotal
        {
            get => _startTotal;
            set
            {
                _startTotal = value;
                OnPropertyChanged(nameof(StartTotal));
            }
        }

        public string NextTotal
        {
            get => _nextTotal;
            set
            {
                _nextTotal = value;
                OnPropertyChanged(nameof(NextTotal));
            }
        }

        public List<string> FButtonText
        {
            get => _fButtonText;
            set
            {
                _fButtonText = value;
                OnPropertyChanged(nameof(FButtonText));
            }
        }

        public string RollButtonText
        {
            get => _rollButtonText;
            set
            {
                _rollButtonText = value;
                OnPropertyChanged(nameof(RollButtonText));
            }
        }

        public List<double> DiceLabelsOpacity
        {
            get => _diceLabelsOpacity;
            set
            {
                _diceLabelsOpacity = value;
                OnPropertyChanged(nameof(DiceLabelsOpacity));
            }
        }

        public string RoundLabelText
        {
            get => _roundLabelText;
            set
            {
                _roundLabelText = value;
                OnPropertyChanged(nameof(RoundLabelText));
            }
        }

        public bool DiscardButtonEnabled
        {
            get => _discardButtonEnabled;
            set
            {
                _discardButtonEnabled = value;
                OnPropertyChanged(nameof(DiscardButtonEnabled));
            }
        }

        public bool KeepButtonEnabled
        {
            get => _keepButtonEnabled;
            set
            {
                _keepButtonEnabled = value;
                OnPropertyChanged(nameof(KeepButtonEnabled));
            }
        }

        private string _lastLogEntry;
        /// <summary>
        /// Filled by Update from the repository's newest entry. It is null when there are no
        /// entries.
        /// </summary>
        public string LastLogEntry
        {
            get => _lastLogEntry;
            set
            {
                _lastLogEntry = value;
                OnPropertyChanged(nameof(LastLogEntry));
            }
        }

        #region BUTTON COMMANDS

        /// <summary>
        /// The parameter is parsed with int.Parse, so it must be numeric text. After one
        /// discard-by-value, the plus and mod buttons stay locked and only Roll is enabled until
        /// the next roll or a successful undo.
        /// </summary>
        public Command<string> PlusPressed
        {
            get
            {
                return new Command<string>(s =>
                {
                    var val = int.Parse(s);
                    _diceManagerAdv.DiscardByVal(val);

                    PlusButtonsEnabled = false;
                    ModButtonsEnabled = false;
                    RollButtonEnabled = true;

                    Update();
                });
            }
        }

        /// <summary>
        /// Rolling unlocks the plus and mod buttons again. The log line takes its round name from
        /// RoundNumber as it is after RollDice returns.
        /// </summary>
        public Command RollDice
        {
            get
            {
                return new Command(async () =>
                {
                    RollButtonEnabled = false;
                    PlusButtonsEnabled = true;
                    ModButtonsEnabled = true;
                    _diceManagerAdv.RollDice();
                    StartTotal = _diceManagerAdv.GetTotalDice().ToString();
                    _diceManagerAdv.AddDiceLog($"Rolled {_diceManagerAdv.GetTotalDice()} Dice", RoundNames[_diceManagerAdv.RoundNumber],
                        new DiceActionIcons(), true);
                    // With the auto switch on, the new round's filter mode is reapplied after the
                    // roll, with RoundNumber read as it stands once RollDice returns.
                    if (app.AutoRoundSwitch)
                        _diceManagerAdv.FilterState = RoundStates[_diceManagerAdv.RoundNumber] ? FILTER_STATES.ROUND_DISCARD : FILTER_STATES.ROUND_KEEP;

                    RollButtonEnabled = false;
                    Update();
                });
            }
        }

        /// <summary>
        /// Passes app.ModHoldD1 to ModDown, the same flag SetActionIcons(string) uses to leave face
        /// One without an icon.
        /// </summary>
        public Command ModMinus
        {
            get
            {
                return new Command(() =>
                {
                    _diceManagerAdv.ModDown(app.ModHoldD1);
                    string modMsg = _diceManagerAdv.ModValue.ToString();
                    // Negative values already carry "-" from ToString; positive values get "+1"; zero
                    // stays "0".
                    if (_diceManagerAdv.ModValue > 0) modMsg = modMsg.Insert(0, "+");
                    // The log text follows the same sign formatting as Update. For example,
                    // ModValue -2 logs "Mod -2".
                    _diceManagerAdv.AddDiceLog("Mod " + modMsg, RoundNames[_diceManagerAdv.RoundNumber],
                        SetActionIcons("modminus"), true);
                    Update();
                });
            }
        }

        public Command ModPlus
        {
            get
            {
                return new Command(() =>
                {
                    _diceManagerAdv.ModUp(app.ModHoldD1);
                    string modMsg = _diceManagerAdv.ModValue.ToString();
                    // For example, ModValue 2 becomes "+2", -1 stays "-1" and 0 stays "0".
                    if (_diceManagerAdv.ModValue > 0) modMsg = modMsg.Insert(0, "+");
                    _diceManagerAdv.AddDiceLog("Mod " + modMsg, RoundNames[_diceManagerAdv.RoundNumber],
                        SetActionIcons("modplus"), true);
                    Update();
                });
            }
        }

        /// <summary>
        /// Only changes the filter mode. Update then republishes it through RoundDiscard.
        /// </summary>
        public Command FilterKeep
        {
            get
            {
                return new Command(() =>
                {
                    _diceManagerAdv.FilterState = FILTER_STATES.ROUND_KEEP;
                    Update();
                });
            }
        }

        public Command FilterDiscard
        {
            get
            {
                return new Command(() =>
                {
                    _diceManagerAdv.FilterState = FILTER_STATES.ROUND_DISCARD;
                    Update();
                });
            }
        }

        public Command GoToLogs
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigateTo<DiceLogPage>(null);
                });
            }
        }

        /// <summary>
        /// For each selected face, calls PerformFunction with the F1 action, the face number (i +
        /// 1), the stored F1 amount plus one, and the retrigger flag. It then unlocks the dice and
        /// logs one line naming every selected face.
        /// </summary>
        public Command FunctionF1
        {
            get
            {
                return new Command(() =>
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (SelectedDice[i] == true)
                        {
                            // For example, with faces 1 and 6 selected, PerformFunction runs
                            // twice, with face numbers 1 and 6.
                            _diceManagerAdv.PerformFunction(app.F1Action, i + 1, app.F1DiceAmount + 1, app.F1Retrigger,
                                RoundNames[_diceManagerAdv.RoundNumber]);
                        }
                    }

                    _diceManagerAdv.UnlockDice();

                    _diceManagerAdv.AddDiceLog(app.F1Name + SelectedDiceString(), RoundNames[_diceManagerAdv.RoundNumber],
                        SetActionIcons(SelectedDice, ""), false);

                    Update();
                });
            }
        }

        /// <summary>
        /// Same steps as FunctionF1, using the F2 settings.
        /// </summary>
        public Command FunctionF2
        {
            get
            {
                return new Command(() =>
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (SelectedDice[i] == true)
                        {
                            _diceManagerAdv.PerformFunction(app.F2Action, i + 1, app.F2DiceAmount + 1, app.F2Retrigger,
                                RoundNames[_diceManagerAdv.RoundNumber]);
                        }
                    }

                    _diceManagerAdv.UnlockDice();

                    _diceManagerAdv.AddDiceLog(app.F2Name + SelectedDiceString(), RoundNames[_diceManagerAdv.RoundNumber],
                        SetActionIcons(SelectedDice, ""), false);

                    Update();
                });
            }
        }

        /// <summary>
        /// Same steps as FunctionF1, using the F3 settings.
        /// </summary>
        public Command FunctionF3
        {
            get
            {
                return new Command(() =>
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (SelectedDice[i] == true)
                        {
                            _diceManagerAdv.PerformFunction(app.F3Action, i + 1, app.F3DiceAmount + 1, app.F3Retrigger,
                                RoundNames[_diceManagerAdv.RoundNumber]);
                        }
                    }

                    _diceManagerAdv.UnlockDice();

                    _diceManagerAdv.AddDiceLog(app.F3Name + SelectedDiceString(), RoundNames[_diceManagerAdv.RoundNumber],
                        SetActionIcons(SelectedDice, ""), false);

                    Update();
                });
            }
        }

        /// <summary>
        /// Discards each selected face through separate DiscardDice calls. Unlike the function and
        /// reroll commands, it makes no UnlockDice call.
        /// </summary>
        public Command FunctionDiscard
        {
            get
            {
                return new Command(() =>
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (SelectedDice[i] == true)
                        {
                            _diceManagerAdv.DiscardDice(i + 1);
                        }
                    }

                    _diceManagerAdv.AddDiceLog("Discard" + SelectedDiceString(), RoundNames[_diceManagerAdv.RoundNumber],
                        SetActionIcons(SelectedDice, "discard"), false);

                    Update();
                });
            }
        }

        public Command FunctionReRoll
        {
            get
            {
                return new Command(() =>
                {
                    // All the selected faces are rerolled in one call, so one undo reverts them.
                    var values = new List<int>();
                    for (int i = 0; i < 6; i++)
                    {
                        if (SelectedDice[i] == true)
                        {
                            values.Add(i + 1);
                        }
                    }
                    _diceManagerAdv.ReRoll(values);

                    _diceManagerAdv.AddDiceLog("Re-Roll" + SelectedDiceString(), RoundNames[_diceManagerAdv.RoundNumber],
                        SetActionIcons(SelectedDice, "reroll"), false);

                    _diceManagerAdv.UnlockDice();

                    Update();
                });
            }
        }

        /// <summary>
        /// The log line and the button reset happen only when UndoDice reports success. Update runs
        /// either way so the undo button reflects UndoCount.
        /// </summary>
        public Command Undo
        {
            get
            {
                return new Command(() =>
                {
                    if (_diceManagerAdv.UndoDice())
                    {
                        _diceManagerAdv.AddDiceLog("UNDO LAST ACTION", RoundNames[_diceManagerAdv.RoundNumber],
                            new DiceActionIcons(), true);

                        PlusButtonsEnabled = true;
                        ModButtonsEnabled = true;
                        RollButtonEnabled = false;
                    }

                    Update();
                });
            }
        }

        #endregion BUTTON COMMANDS

        /// <summary>
        /// Set only by Update: true while the manager's filter mode is ROUND_DISCARD.
        /// </summary>
        public bool RoundDiscard
        {
            get => _roundDiscard;
            set
            {
                _roundDiscard = value;
                OnPropertyChanged(nameof(RoundDiscard));
            }
        }

        /// <summary>
        /// Rebuilds every bound value from the manager's current state. Every command ends by
        /// calling it, so any new manager state must be republished here to reach the view.
        /// </summary>
        private void Update()
        {
            DiceLabels = _diceManagerAdv.GetTotals();
            List<string> totalsDiscarded = _diceManagerAdv.GetTotalsDiscarded();
            // This loop assumes totalsDiscarded and DiceLabelsOpacity have at least as many
            // entries as DiceLabels.
            for (int i = 0; i < DiceLabels.Count; i++)
            {
                // A face with no kept dice but some discarded dice shows its discarded count,
                // faded. For example, kept "0" and discarded "3" shows "3" at opacity 0.5, while
                // kept "0" and discarded "0" shows "0" at full opacity.
                if (DiceLabels[i] == "0" && totalsDiscarded[i] != "0")
                {
                    DiceLabels[i] = totalsDiscarded[i];
                    DiceLabelsOpacity[i] = 0.5;
                }
                else
                {
                    DiceLabelsOpacity[i] = 1;
                }
            }

            // The list was changed in place, so assigning it to itself is what raises
            // PropertyChanged for it.
            DiceLabelsOpacity = DiceLabelsOpacity;

            ModValue = _diceManagerAdv.ModValue > 0 ? $"+{_diceManagerAdv.ModValue}" : _diceManagerAdv.ModValue.ToString();

            // For example, 12 dice with 2 extra shows "12 + 2". With no extra dice it shows "12".
            NextTotal = _diceManagerAdv.ExtraDice > 0
                ? $"{_diceManagerAdv.GetTotalDice()} + {_diceManagerAdv.ExtraDice}"
                : $"{_diceManagerAdv.GetTotalDice()}";

            RoundLabelText = RoundNames.TryGetValue(_diceManagerAdv.RoundNumber, out var roundName) ? roundName : "Round";

            MissLabelText = _diceManagerAdv.TotalDiscarded.ToString();

            // Plus stays usable while ModValue is 4 or less, and minus while it is -4 or more.
            ModPlusEnabled = _diceManagerAdv.ModValue <= 4;

            ModMinusEnabled = _diceManagerAdv.ModValue >= -4;

            RoundDiscard = _diceManagerAdv.FilterState == FILTER_STATES.ROUND_DISCARD;

            // Before the last round the button names the next round and the dice it will roll. For
            // example, with MaxRounds 5, RoundNumber 1, 10 dice and 2 extra, it reads "ROLL TO "
            // plus RoundNames[2] plus " : 12 ". From RoundNumber 4 on, it reads "END".
            if (_diceManagerAdv.RoundNumber < app.MaxRounds - 1)
            {
                RollButtonText =
                    $"ROLL TO {RoundNames[_diceManagerAdv.RoundNumber + 1]} : {_diceManagerAdv.GetTotalDice() + _diceManagerAdv.ExtraDice} ";
            }
            else
            {
                RollButtonText = "END";
            }

            // Update only ever disables Roll. Enabling it is left to PlusPressed.
            if (_diceManagerAdv.RoundNumber >= app.MaxRounds - 1)
            {
                RollButtonEnabled = false;
            }

            // The null-conditional chain yields null when the repository returns null or no
            // entries. Otherwise it yields the Detail of the entry with the latest Date.
            LastLogEntry = _diceLogManager.GetEntries()?.OrderByDescending(x => x?.Date)?.FirstOrDefault()?.Detail;

            UndoButtonEnabled = _diceManagerAdv.UndoCount > 0;
        }

        /// <summary>
        /// Builds the suffix for log lines. For example, faces 2 and 5 selected gives " [2] [5]",
        /// and no selection gives an empty string.
        /// </summary>
        private string SelectedDiceString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < SelectedDice.Length; i++)
            {
                if (SelectedDice[i])
                {
                    stringBuilder.Append($" [{i + 1}]");
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Gives each selected face the icon name and leaves unselected faces at DiceActionIcons
        /// defaults. The array needs at least six entries.
        /// </summary>
        private DiceActionIcons SetActionIcons(bool[] selectedDice, string iconName)
        {
            DiceActionIcons actionIcons = new DiceActionIcons();
            if (selectedDice[0]) actionIcons.One = iconName;
            if (selectedDice[1]) actionIcons.Two = iconName;
            if (selectedDice[2]) actionIcons.Three = iconName;
            if (selectedDice[3]) actionIcons.Four = iconName;
            if (selectedDice[4]) actionIcons.Five = iconName;
            if (selectedDice[5]) actionIcons.Six = iconName;
            return actionIcons;
        }

        /// <summary>
        /// Used by the mod commands. All six faces get the icon, except face One, which is blank
        /// while app.ModHoldD1 is on.
        /// </summary>
        private DiceActionIcons SetActionIcons(string iconName)
        {
            return new DiceActionIcons()
            {
                One = app.ModHoldD1 ? "" : iconName,
                Two = iconName,
                Three = iconName,
                Four = iconName,
                Five = iconName,
                Six = iconName
            };
        }
    }
}
