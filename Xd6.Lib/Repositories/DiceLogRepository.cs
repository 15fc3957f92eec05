/*
 * Reads, appends and clears log entries in the default Realm, opening an instance on every call.
 * Adding an entry stores six totals and their sum. Unless a new round starts, it also compares
 * each total with the most recent entry by Date, giving an up, down or empty icon per slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xd6.Lib.Models.Logs;

namespace Xd6.Lib.Repositories
{
    public class DiceLogRepository
    {
        public List<LogEntry> GetEntries()
        {
            var realm = Realms.Realm.GetInstance();

            return new List<LogEntry>(realm.All<LogEntry>());
        }

        /// <summary>
        /// totals must hold at least six values, because indices 0 to 5 are read directly; a null
        /// or empty roundName is stored as "1".
        /// </summary>
        public void AddEntry(string detail, int[] totals, int extra, string roundName, DiceActionIcons diceActionIcons, bool newRound = false)
        {
            var realm = Realms.Realm.GetInstance();
            if (string.IsNullOrEmpty(roundName)) roundName = "1";
            LogEntry lastEntry;
            var modIcons = new DiceModifierIcons();
            var entries = realm.All<LogEntry>().ToList();
            if (entries.Any())
            {
                // The latest entry by Date is the comparison baseline; with no entries, or when
                // newRound is set, every modifier icon is left unset.
                lastEntry = entries.OrderByDescending(x => x.Date).First();
                if (!newRound)
                {
                    modIcons.One = GetModifierIcon(lastEntry.DiceTotals.One, totals[0]);
                    modIcons.Two = GetModifierIcon(lastEntry.DiceTotals.Two, totals[1]);
                    modIcons.Three = GetModifierIcon(lastEntry.DiceTotals.Three, totals[2]);
                    modIcons.Four = GetModifierIcon(lastEntry.DiceTotals.Four, totals[3]);
                    modIcons.Five = GetModifierIcon(lastEntry.DiceTotals.Five, totals[4]);
                    modIcons.Six = GetModifierIcon(lastEntry.DiceTotals.Six, totals[5]);
                }
            }

            // DiceCount is the sum of the six totals, e.g. totals {1, 0, 2, 0, 0, 3} give 6.
            var entry = new LogEntry
            {
                Detail = detail,
                DiceTotals = new DiceTotal
                {
                    One = totals[0],
                    Two = totals[1],
                    Three = totals[2],
                    Four = totals[3],
                    Five = totals[4],
                    Six = totals[5],
                },
                DiceCount = totals[0] + totals[1] + totals[2] + totals[3] + totals[4] + totals[5],
                NextExtra = extra,
                RoundName = roundName,
                Date = DateTimeOffset.Now,
                ActionIcons = diceActionIcons,
                ModifierIcons = modIcons
            };

            realm.Write(() => realm.Add(entry));
        }

        public void ClearAllLogs()
        {
            var realm = Realms.Realm.GetInstance();

            realm.Write(() => realm.RemoveAll<LogEntry>());
        }

        /// <summary>
        /// Example: old 2, new 3 gives "diceup"; old 3, new 1 gives "dicedown"; old 3, new 3 gives
        /// an empty string.
        /// </summary>
        private string GetModifierIcon(int oldValue, int newValue)
        {
            if (newValue > oldValue)
                return "diceup";
            else if (newValue < oldValue)
                return "dicedown";
            else
                return string.Empty;
        }
    }
}
