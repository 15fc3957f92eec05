/*
 * Xamarin.Forms content view whose XAML layout binds to a view model built from the given id.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Views.Spindown
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpindownView : ContentView
    {
        public SpindownView(int id)
        {
            InitializeComponent();
            // Each instance gets its own view model, created from the id passed in.
            this.BindingContext = new SpindownView_ViewModel(id);
        }
    }
}
