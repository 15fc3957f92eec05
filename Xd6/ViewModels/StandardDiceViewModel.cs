using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xd6.Dice;

namespace Xd6.ViewModels
{
    public class StandardDiceViewModel : BaseViewModel
    {
        private bool _showDiceSum;
        App app;

        public StandardDiceViewModel()
        {
            app = (App)Application.Current;
        }

        /// <summary>
        /// The page rebuilds its dice on every change, so the collection itself is never replaced.
        /// </summary>
        public ObservableCollection<DiceD6> DiceList { get; } = new ObservableCollection<DiceD6>();

        /// <summary>
        /// Set while the page fades the new dice in; the page clears it.
        /// </summary>
        public bool IsAnimating { get; set; }

        public int DiceSum => DiceList.Sum(x => x.Value);

        public bool ShowDiceSum
        {
            get => _showDiceSum;
            set
            {
                _showDiceSum = value;
                OnPropertyChanged(nameof(ShowDiceSum));
            }
        }

        public Command Init
        {
            get
            {
                return new Command(() => ShowDiceSum = app.ShowDiceSums);
            }
        }

        public Command<string> SetDiceTotal
        {
            get
            {
                return new Command<string>(s => NewDice(int.Parse(s)));
            }
        }

        public Command RollDice
        {
            get
            {
                return new Command(() =>
                {
                    if (!IsAnimating) NewDice(DiceList.Count);
                });
            }
        }

        private void NewDice(int count)
        {
            IsAnimating = true;
            DiceList.Clear();
            // A DiceD6 takes its face when it is made, so each roll is a new set of dice.
            for (int i = 0; i < count; i++)
            {
                DiceList.Add(new DiceD6(6));
            }
            OnPropertyChanged(nameof(DiceSum));
        }
    }
}
