/*
 * Provides shared navigation helpers for view models, pushing and popping pages on the current
 * main page's navigation stack. A parameter is handed to the next page through one static property
 * that is set before each push.
 */
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Xd6.ViewModels
{
    public class BaseViewModel : BindableObject
    {
        /// <summary>
        /// Static, so one value is shared by every view model, and each navigation call overwrites
        /// it, setting it to null when no parameter is passed.
        /// </summary>
        public static object NavParam { get; set; }

        /// <summary>
        /// Navigate to T
        /// </summary>
        public async Task<bool> NavigateTo<T>(object navParam = null) where T : new()
        {
            NavParam = navParam;

            T page = new T();
            // A type that is neither ContentPage nor TabbedPage is still constructed but never
            // pushed, and the method returns true anyway.
            switch (page)
            {
                case ContentPage contentPage:
                    await Application.Current.MainPage.Navigation.PushAsync(contentPage);
                    break;

                case TabbedPage tabbedPage:
                    await Application.Current.MainPage.Navigation.PushAsync(tabbedPage);
                    break;

                default:
                    break;
            }
            return true;
        }

        public async Task<bool> NavigateModalTo(ContentPage page, object navParam = null)
        {
            NavParam = navParam;

            await Application.Current.MainPage.Navigation.PushModalAsync(page , false);
            return true;
        }

        /// <summary>
        /// Navigate Back
        /// </summary>
        public async Task<bool> NavigateBack()
        {
            await Application.Current.MainPage.Navigation.PopAsync();
            return true;
        }

        public async Task<bool> NavigateModalBack()
        {
            await Application.Current.MainPage.Navigation.PopModalAsync(false);
            return true;
        }
    }
}
