/*
 * Adds one private Stepper field to the AdvancedOptions content page's partial class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xd6.ViewModels;

namespace Xd6.Options
{
	public partial class AdvancedOptions : ContentPage
	{
        #region fields
        private Stepper MaxRoundStepper;
        #endregion
	}
}
