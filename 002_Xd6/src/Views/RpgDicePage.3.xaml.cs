using Plugin.InAppBilling;
using Plugin.MtAdmob;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.Resources;

namespace Xd6.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RpgDicePage : ContentPage
	{
		public RpgDicePage()
		{
			// Builds the compiled XAML page; its controls and bindings exist only after this call
			// returns.
			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
		}


	}
}
