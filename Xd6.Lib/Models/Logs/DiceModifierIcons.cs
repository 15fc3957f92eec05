/*
 * Six icon names stored with a log entry, marking whether each of six totals rose, fell or held
 * since the previous entry.
 */
namespace Xd6.Lib.Models.Logs
{
    public class DiceModifierIcons : Realms.RealmObject
    {
        public string One { get; set; }
        public string Two { get; set; }
        public string Three { get; set; }
        public string Four { get; set; }
        public string Five { get; set; }
        public string Six { get; set; }
    }
}
