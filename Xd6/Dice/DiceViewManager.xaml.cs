/*
 * Drives a fixed row of six dice controls, d1 to d6, created by the XAML. The constructor gathers
 * them into one array in that order, and every other method loops over or indexes into that array.
 * The class applies colours from the running App, sizes the dice, switches selection on or off,
 * reads and clears selection, and plays a roll animation. A touch on any die is passed on through
 * DiceTouched.
 */
using System;
using System.Threading.Tasks;


using Xamarin.Essentials;
using Xamarin.Forms;

namespace Xd6.Dice
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DiceViewManager : ContentView
    {
        private DiceView[] diceViews;
        public event EventHandler DiceTouched;

        public DiceViewManager()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates d1 to d6. The array order
            // fixes the index used by IsDiceSelected and SelectedStatus.
            diceViews = new DiceView[] { d1, d2, d3, d4, d5, d6 };
            SetColours();
        }

        public void DiceView_Touched(object sender, EventArgs e)
        {
            if(DiceTouched != null)
            {
                DiceTouched(sender, e);
            }
        }

        public void SetColours()
        {
            foreach(DiceView dView in diceViews)
            {
                dView.DiceBgColor = Color.Transparent;
                // Colours are read as hex strings from the App at call time, so SetColours must
                // run again after those settings change.
                dView.DiceColor = Color.FromHex(((App)App.Current).DiceColour);
                dView.SelectedColor = Color.FromHex(((App)App.Current).DiceHighlightColour);
                dView.ScaleTo = DiceView.DiceScaleTo.resource;
            }
        }

        /// <summary>
        /// Each die takes one sixth of the width.
        /// </summary>
        public void SetDice(double width)
        {
            foreach (DiceView dView in diceViews)
            {
                // For example, a width of 360 makes each die 60 by 60.
                dView.WidthRequest = width / 6;
                dView.HeightRequest = width / 6;
            }
        }

        public bool SetSelectable(bool selectable)
        {
            foreach(DiceView dView in diceViews)
            {
                dView.Selectable = selectable;
            }
            // The argument is returned unchanged.
            return selectable;
        }

        public int CountSelected()
        {
            int selectCount = 0;

            foreach (DiceView dView in diceViews)
            {
                if (dView.Selected)
                {
                    selectCount++;
                }
            }

            return selectCount;
        }

        public bool IsDiceSelected(int val)
        {
            // val is a zero-based index, 0 to 5; any other value throws IndexOutOfRangeException.
            if (diceViews[val].Selected)
            {
                return true;
            }
            return false;
        }

        public void DeSelectDice()
        {
            foreach (DiceView dView in diceViews)
            {
                dView.Refresh();
                dView.Selected = false;
            }
        }

        public bool[] SelectedStatus()
        {
            bool[] status = new bool[6];

            for (int i = 0; i < 6; i++)
            {
                status[i] = diceViews[i].Selected;
            }

            return status;
        }

        public async Task AnimateDiceRoll()
        {
            foreach (DiceView d in diceViews)
            {
                // Each die finishes its turn before the next one starts, so a roll takes about six
                // times DiceRollSpeed. Setting Rotation back to 0 stops the angle from building up
                // over repeated rolls.
                await d.RelRotateTo(180, (uint)((App)App.Current).DiceRollSpeed, Easing.Linear);
                d.Rotation = 0;
            }
        }
    }
}
