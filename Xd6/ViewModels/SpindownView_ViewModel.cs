/*
 * Keeps one player's life count and name in the App's P1 or P2 properties, chosen by the id: 0
 * picks P1 and any other id P2. Each set writes through to the App, starts saving the app's
 * properties without awaiting it, and raises the change. Reset puts the count back at 20.
 */
using Xamarin.Forms;

namespace Xd6.ViewModels
{
    /// <summary>
    /// One player's life counter; player 0 keeps the app's P1 settings and player 1 the P2 ones.
    /// </summary>
    public class SpindownView_ViewModel : BaseViewModel
    {
        private const int StartCount = 20;
        private readonly int _id;
        App app;

        public SpindownView_ViewModel(int id)
        {
            _id = id;
            app = (App)Application.Current;
        }

        public string Name
        {
            get => _id == 0 ? app.SpindownNameP1 : app.SpindownNameP2;
            set
            {
                if (_id == 0) app.SpindownNameP1 = value;
                else app.SpindownNameP2 = value;
                Application.Current.SavePropertiesAsync();
                OnPropertyChanged(nameof(Name));
            }
        }

        public int Count
        {
            get => _id == 0 ? app.SpindownCountP1 : app.SpindownCountP2;
            set
            {
                if (_id == 0) app.SpindownCountP1 = value;
                else app.SpindownCountP2 = value;
                Application.Current.SavePropertiesAsync();
                OnPropertyChanged(nameof(Count));
            }
        }

        /// <summary>
        /// Count++ goes through the setter, so every press saves and notifies; no bound is placed
        /// on the count.
        /// </summary>
        public Command PlusPressed => new Command(() => Count++);

        public Command MinusPressed => new Command(() => Count--);

        public void Reset()
        {
            Count = StartCount;
        }
    }
}
