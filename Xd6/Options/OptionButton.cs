/*
 * A Button that also carries a settable string UID.
 */
using Xamarin.Forms;

namespace Xd6.Options
{
    public class OptionButton : Button
    {
        public string UID { get; set; }
    }
}
