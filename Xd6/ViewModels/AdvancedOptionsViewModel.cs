/*
 * Exposes the App's settings to data binding without holding any copy of them. Each property reads
 * straight from the running App instance and writes back to it, then raises a change notification
 * so bound controls refresh. The three action setters also notify their matching
 * retrigger-visibility flags, which are computed from the action value and have no storage of
 * their own. No setter compares the old and new value or checks ranges, so every assignment
 * reaches the App and fires a notification.
 */
using Xamarin.Forms;

namespace Xd6.ViewModels
{
    public class AdvancedOptionsViewModel : BaseViewModel
    {
        /// <summary>
        /// The cast is redone on every access, so values always come from whatever App.Current is
        /// at that moment, and an explicit cast throws InvalidCastException if the current
        /// Application is not an App.
        /// </summary>
        App app { get => ( App )App.Current; }

        /// <summary>
        /// Any int, including zero or a negative number, is passed on unchanged because nothing
        /// here limits the range.
        /// </summary>
        public int MaxRounds
        {
            get => app.MaxRounds;
            // The notification fires on every assignment, even when the new value equals the
            // stored one, since no comparison is made first.
            set
            {
                app.MaxRounds = value;
                OnPropertyChanged();
            }
        }

        public string R1Title
        {
            get => app.R1Title;
            set
            {
                app.R1Title = value;
                OnPropertyChanged();
            }
        }

        public string R2Title
        {
            get => app.R2Title;
            set
            {
                app.R2Title = value;
                OnPropertyChanged();
            }
        }

        public string R3Title
        {
            get => app.R3Title;
            set
            {
                app.R3Title = value;
                OnPropertyChanged();
            }
        }

        public string R4Title
        {
            get => app.R4Title;
            set
            {
                app.R4Title = value;
                OnPropertyChanged();
            }
        }

        public string R5Title
        {
            get => app.R5Title;
            set
            {
                app.R5Title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This flag and the per-round switches below are stored independently of each other here,
        /// so turning one on does not change any other.
        /// </summary>
        public bool AutoRoundSwitch
        {
            get => app.AutoRoundSwitch;
            set
            {
                app.AutoRoundSwitch = value;
                OnPropertyChanged();
            }
        }

        public bool R1Switch
        {
            get => app.R1Switch;
            set
            {
                app.R1Switch = value;
                OnPropertyChanged();
            }
        }

        public bool R2Switch
        {
            get => app.R2Switch;
            set
            {
                app.R2Switch = value;
                OnPropertyChanged();
            }
        }

        public bool R3Switch
        {
            get => app.R3Switch;
            set
            {
                app.R3Switch = value;
                OnPropertyChanged();
            }
        }

        public bool R4Switch
        {
            get => app.R4Switch;
            set
            {
                app.R4Switch = value;
                OnPropertyChanged();
            }
        }

        public bool R5Switch
        {
            get => app.R5Switch;
            set
            {
                app.R5Switch = value;
                OnPropertyChanged();
            }
        }

        public string F1Name
        {
            get => app.F1Name;
            set
            {
                app.F1Name = value;
                OnPropertyChanged();
            }
        }

        public string F2Name
        {
            get => app.F2Name;
            set
            {
                app.F2Name = value;
                OnPropertyChanged();
            }
        }

        public string F3Name
        {
            get => app.F3Name;
            set
            {
                app.F3Name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Two notifications are needed because F1RetrigVisible is computed from F1Action and
        /// bindings only re-read it when told; without the second call its bound state would stay
        /// stale after the action changes.
        /// </summary>
        public int F1Action
        {
            get => app.F1Action;
            set
            {
                app.F1Action = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(F1RetrigVisible));
            }
        }

        public int F2Action
        {
            get => app.F2Action;
            set
            {
                app.F2Action = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(F2RetrigVisible));
            }
        }

        public int F3Action
        {
            get => app.F3Action;
            set
            {
                app.F3Action = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(F3RetrigVisible));
            }
        }

        /// <summary>
        /// The amount is stored as given, so zero or negative values are not rejected at this
        /// layer.
        /// </summary>
        public int F1DiceAmount
        {
            get => app.F1DiceAmount;
            set
            {
                app.F1DiceAmount = value;
                OnPropertyChanged();
            }
        }

        public int F2DiceAmount
        {
            get => app.F2DiceAmount;
            set
            {
                app.F2DiceAmount = value;
                OnPropertyChanged();
            }
        }

        public int F3DiceAmount
        {
            get => app.F3DiceAmount;
            set
            {
                app.F3DiceAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each flag is true only for action 0; for example, setting F2Action to 2 makes
        /// F2RetrigVisible false, and F2Action's setter raises the notification that lets bindings
        /// see it.
        /// </summary>
        public bool F1RetrigVisible => F1Action == 0;
        public bool F2RetrigVisible => F2Action == 0;
        public bool F3RetrigVisible => F3Action == 0;

        /// <summary>
        /// The retrigger value is kept even when the matching visibility flag is false, so changing
        /// the action to a nonzero value does not reset it.
        /// </summary>
        public bool F1Retrigger
        {
            get => app.F1Retrigger;
            set
            {
                app.F1Retrigger = value;
                OnPropertyChanged();
            }
        }

        public bool F2Retrigger
        {
            get => app.F2Retrigger;
            set
            {
                app.F2Retrigger = value;
                OnPropertyChanged();
            }
        }

        public bool F3Retrigger
        {
            get => app.F3Retrigger;
            set
            {
                app.F3Retrigger = value;
                OnPropertyChanged();
            }
        }
    }
}
