/*
 * Six counts stored with a log entry, filled in order from indices 0 to 5 of a totals array.
 */
namespace Xd6.Lib.Models.Logs
{
    public class DiceTotal : Realms.RealmObject
    {
        public int One { get; set; }
        public int Two { get; set; }
        public int Three { get; set; }
        public int Four { get; set; }
        public int Five { get; set; }
        public int Six { get; set; }
    }
}
