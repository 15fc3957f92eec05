/*
 * Exposes the page's binding context as a filter view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xd6.ViewModels;

namespace Xd6.Views
{
    public partial class FilterPage : ContentPage
    {
        /// <summary>
        /// Null when the context is unset or another type.
        /// </summary>
        FilterViewModel ViewModel => BindingContext as FilterViewModel;
    }
}
