using System;

namespace Xd6.Lib.Models.Logs
{
    /// <summary>
    /// One line of the roll log: the action, the face totals after it and their markers.
    /// </summary>
    public class LogEntry : Realms.RealmObject
    {
        public string Name { get; set; }
        public string Detail { get; set; }
        public DiceTotal DiceTotals { get; set; }
        public int DiceCount { get; set; }
        public int NextExtra { get; set; }
        public string RoundName { get; set; }
        public DateTimeOffset Date { get; set; }
        public DiceActionIcons ActionIcons { get; set; }
        public DiceModifierIcons ModifierIcons { get; set; }
    }
}
