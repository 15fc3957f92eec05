/*
 * Code-behind for a Xamarin.Forms page with build-time compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Logs
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DiceLogPage : ContentPage
	{
		public DiceLogPage() : base() 
		{
			// Builds the controls declared in the page's XAML.
			InitializeComponent();
		}
	}
}
