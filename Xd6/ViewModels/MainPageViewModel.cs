/*
 * Backs the main menu. Each command navigates to one page, and the spindown command also passes a
 * number from its command parameter. IsPortrait is a bindable flag that raises PropertyChanged
 * whenever it is set.
 */
using Xamarin.Forms;
using Xd6.Options;
using Xd6.Views;
using Xd6.Views.Spindown;

namespace Xd6.ViewModels
{
    public class MainPageViewModel : BaseViewModel
    {
        private bool _isPortrait;
        public bool IsPortrait
        {
            get => _isPortrait;
            set
            {
                _isPortrait = value;
                OnPropertyChanged(nameof(IsPortrait));
            }
        }

        public Command BasicSelected
        {
            get
            {
                return new Command(async () => await NavigateTo<StandardDicePage>(null));
            }
        }

        public Command AdvancedSelected
        {
            get
            {
                return new Command(async () => await NavigateTo<KeypadPage>(null));
            }
        }

        public Command OptionsSelected
        {
            get
            {
                return new Command(async () => await NavigateTo<OptionsMenu>(null));
            }
        }

        /// <summary>
        /// The parameter is parsed with int.Parse, so it must be numeric text. The resulting number
        /// is passed to SpindownPage as its navigation parameter.
        /// </summary>
        public Command<string> SpindownSelected
        {
            get
            {
                return new Command<string>(async s => await NavigateTo<SpindownPage>(int.Parse(s)));
            }
        }

        public Command RpgSelected
        {
            get
            {
                return new Command(async () => await NavigateTo<RpgDicePage>(null));
            }
        }

        public MainPageViewModel()
        {
        }
    }
}
