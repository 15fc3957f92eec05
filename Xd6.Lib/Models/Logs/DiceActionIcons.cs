/*
 * Realm-persisted group of six icon-name strings, One through Six, that a log entry holds as its
 * action icons.
 */
namespace Xd6.Lib.Models.Logs
{
    public class DiceActionIcons : Realms.RealmObject
    {
        public string One { get; set; }
        public string Two { get; set; }
        public string Three { get; set; }
        public string Four { get; set; }
        public string Five { get; set; }
        public string Six { get; set; }
    }
}
