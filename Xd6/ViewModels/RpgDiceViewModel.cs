/*
 * Backs the RPG dice page, whose dice live in DiceList; each command that changes them ends in
 * Update, which rebuilds the per-kind counts, the per-kind sums and the grand total and announces
 * them. A die is added by the kind name the page passes and rolled by being replaced with a new
 * Dice. A discarded die is only flagged, so it stays listed and counted but leaves the sums.
 * DiscardUp and DiscardDown step DiscardAmount only within 0 to the number of dice, RemoveDice
 * lowers it when the list shrinks below it, and DiscardDice then flags that many of the lowest or
 * highest dice.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xd6.Lib.Enums;

namespace Xd6.ViewModels
{
    // Xd6.Dice is a namespace, so the dice class is named here.
    using Dice = Xd6.Lib.DiceClasses.Dice;

    public class RpgDiceViewModel : BaseViewModel
    {
        /// <summary>
        /// The kinds in row order of DiceTotals and DiceSums, by the names the page passes.
        /// </summary>
        private static readonly (string Name, DICE_TYPES Type)[] Kinds =
        {
            ("d4", DICE_TYPES.D4), ("d6", DICE_TYPES.D6), ("d8", DICE_TYPES.D8), ("d10", DICE_TYPES.D10),
            ("d00", DICE_TYPES.D00), ("d12", DICE_TYPES.D12), ("d20", DICE_TYPES.D20), ("d100", DICE_TYPES.D100),
            ("dF", DICE_TYPES.DF)
        };

        private Dice _selectedItem;
        /// <summary>
        /// DiscardDice treats any value other than "Highest" as lowest first, so this default
        /// discards low rolls.
        /// </summary>
        private string _selectedDiscardType = "Lowest";
        private int _discardAmount;

        /// <summary>
        /// Update runs here so that DiceTotals and DiceSums already hold one row per kind ("0d4",
        /// "0" and so on) when the page first binds, rather than being null.
        /// </summary>
        public RpgDiceViewModel()
        {
            Update();
        }

        /// <summary>
        /// A die the page names; a tap on it runs its ClickCommand.
        /// </summary>
        public class NamedDice
        {
            public object Parent { get; set; }
        }

        public NamedDice d4 { get; } = new NamedDice();
        public NamedDice d4k3 { get; } = new NamedDice();
        public NamedDice d6 { get; } = new NamedDice();
        public NamedDice d8 { get; } = new NamedDice();
        public NamedDice dd { get; } = new NamedDice();
        public NamedDice dh { get; } = new NamedDice();
        public NamedDice d10 { get; } = new NamedDice();
        public NamedDice d00 { get; } = new NamedDice();
        public NamedDice d12 { get; } = new NamedDice();
        public NamedDice d20 { get; } = new NamedDice();
        public NamedDice d100 { get; } = new NamedDice();
        public NamedDice d000 { get; } = new NamedDice();
        public NamedDice d000C { get; } = new NamedDice();
        public NamedDice d00C { get; } = new NamedDice();
        public NamedDice dC { get; } = new NamedDice();
        public NamedDice d10C { get; } = new NamedDice();
        public NamedDice dCC { get; } = new NamedDice();
        public NamedDice ddC { get; } = new NamedDice();
        public NamedDice d100C { get; } = new NamedDice();
        public NamedDice d1000 { get; } = new NamedDice();
        public NamedDice d1000C { get; } = new NamedDice();
        public NamedDice dF { get; } = new NamedDice();

        public ICommand d4ClickCommand { get; set; }
        public ICommand d4k3ClickCommand { get; set; }
        public ICommand d6ClickCommand { get; set; }
        public ICommand d8ClickCommand { get; set; }
        public ICommand ddClickCommand { get; set; }
        public ICommand dhClickCommand { get; set; }
        public ICommand d10ClickCommand { get; set; }
        public ICommand d00ClickCommand { get; set; }
        public ICommand d12ClickCommand { get; set; }
        public ICommand d20ClickCommand { get; set; }
        public ICommand d100ClickCommand { get; set; }
        public ICommand d000ClickCommand { get; set; }
        public ICommand d000CClickCommand { get; set; }
        public ICommand d00CClickCommand { get; set; }
        public ICommand dCClickCommand { get; set; }
        public ICommand d10CClickCommand { get; set; }
        public ICommand dCCClickCommand { get; set; }
        public ICommand ddCClickCommand { get; set; }
        public ICommand d100CClickCommand { get; set; }
        public ICommand d1000ClickCommand { get; set; }
        public ICommand d1000CClickCommand { get; set; }
        public ICommand dFClickCommand { get; set; }

        public ObservableCollection<Dice> DiceList { get; } = new ObservableCollection<Dice>();

        public List<string> DiceTotals { get; private set; }
        public List<string> DiceSums { get; private set; }
        public int SumTotal { get; private set; }

        public List<string> DiscardTypes { get; } = new List<string> { "Lowest", "Highest" };

        public string SelectedDiscardType
        {
            get => _selectedDiscardType;
            set
            {
                _selectedDiscardType = value;
                OnPropertyChanged(nameof(SelectedDiscardType));
            }
        }

        public int DiscardAmount
        {
            get => _discardAmount;
            set
            {
                _discardAmount = value;
                OnPropertyChanged(nameof(DiscardAmount));
            }
        }

        public Dice SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command; the name must be one of the names in
        /// Kinds, because First throws InvalidOperationException for a name that matches none.
        /// </summary>
        public Command<string> AddToDiceList => new Command<string>(name =>
        {
            DiceList.Add(new Dice(Kinds.First(x => x.Name == name).Type));
            Update();
        });

        public Command RemoveDice => new Command(() =>
        {
            if (SelectedItem == null) return;
            DiceList.Remove(SelectedItem);
            SelectedItem = null;
            // Keeps DiscardAmount from passing the dice left: with 3 dice and DiscardAmount 3,
            // removing one lowers it to 2. Discard flags already set on the other dice stay as
            // they are.
            if (DiscardAmount > DiceList.Count) DiscardAmount = DiceList.Count;
            Update();
        });

        /// <summary>
        /// Every die is rolled anew, so earlier discards are cleared.
        /// </summary>
        public Command RollDice => new Command(() =>
        {
            for (int i = 0; i < DiceList.Count; i++)
            {
                // The new Dice of the same kind rolls itself in its constructor and starts with no
                // shift and neither discarded nor locked; replacing it by index raises a Replace
                // change rather than swapping the collection.
                DiceList[i] = new Dice(DiceList[i].DiceType);
            }
            Update();
        });

        public Command DiscardUp => new Command(() =>
        {
            // Never goes past the number of dice, so at most every die can be discarded.
            if (DiscardAmount < DiceList.Count) DiscardAmount++;
        });

        public Command DiscardDown => new Command(() =>
        {
            if (DiscardAmount > 0) DiscardAmount--;
        });

        /// <summary>
        /// Discards DiscardAmount of the lowest or highest dice, in place of any earlier discard.
        /// </summary>
        public Command DiscardDice => new Command(() =>
        {
            var ordered = SelectedDiscardType == "Highest"
                ? DiceList.OrderByDescending(x => x.Value)
                : DiceList.OrderBy(x => x.Value);
            // OrderBy and OrderByDescending are stable, so among equal values the earlier dice in
            // the list are taken first: values 2, 5, 2 with Lowest and an amount of 1 discard only
            // the first 2.
            var discard = ordered.Take(DiscardAmount).ToList();
            foreach (var dice in DiceList)
            {
                // Every die has its flag set here, so a die outside this discard is restored, and
                // an amount of 0 clears all discards. Contains compares by reference, since Dice
                // does not override Equals, so two dice with the same value stay distinct.
                dice.Discarded = discard.Contains(dice);
            }
            Update();
        });

        private void Update()
        {
            // Dice are matched to a row by Name, so D6, D_ADV and DICE33 all land in the d6 row.
            // Example: d20 at 14, a discarded d20 at 3 and a d6 at 5 give "2d20" and "1d6" in the
            // totals, sums "14" and "5", and SumTotal 19.
            DiceTotals = Kinds.Select(k => $"{DiceList.Count(x => x.Name == k.Name)}{k.Name}").ToList();
            DiceSums = Kinds.Select(k => DiceList.Where(x => x.Name == k.Name && !x.Discarded).Sum(x => x.Value).ToString()).ToList();
            SumTotal = DiceList.Where(x => !x.Discarded).Sum(x => x.Value);
            OnPropertyChanged(nameof(DiceTotals));
            OnPropertyChanged(nameof(DiceSums));
            OnPropertyChanged(nameof(SumTotal));
        }
    }
}
