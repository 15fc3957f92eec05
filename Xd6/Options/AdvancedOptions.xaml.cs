/*
 * Code-behind for a compiled XAML page whose change handler writes the application's stored
 * properties whenever a value changes.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xd6.Lib;

namespace Xd6.Options
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class AdvancedOptions : ContentPage
  {
    public AdvancedOptions()
    {
      InitializeComponent();
    }

    public void Value_Changed(object sender,
      PropertyChangedEventArgs e)
    {
      // The returned task is not awaited, so the handler returns before saving finishes.
      Application.Current.SavePropertiesAsync();
      OnPropertyChanged(nameof(Value_Changed));
    }
  }
}
