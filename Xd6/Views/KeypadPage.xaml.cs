/*
 * Loads the keypad page's XAML when built and executes vm.Init with no parameter every time the
 * page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xd6.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeypadPage : ContentPage
    {
        public KeypadPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            vm.Init.Execute(null);
        }
    }
}
