/*
 * Holds the display text and image name of one main menu entry.
 */
namespace Xd6.Classes
{
    public class MainMenuItem
    {
        public string Text { get; set; }
        public string ImageName { get; set; }
    }
}
