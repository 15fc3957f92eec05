namespace Xd6.ViewModels
{
    /// <summary>
    /// The life counter page's binding context; each counter has its own SpindownView_ViewModel.
    /// </summary>
    public class SpindownViewModel : BaseViewModel
    {
    }
}
