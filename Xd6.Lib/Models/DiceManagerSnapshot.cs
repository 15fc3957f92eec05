/*
 * Persisted record of one undo step: the dice list, modifier value, filter state and extra-dice
 * count, stamped with Created.
 */
using System;
using System.Collections.Generic;
using Xd6.Lib.Models.Dice;

namespace Xd6.Lib.Models
{
    public class DiceManagerSnapshot : Realms.RealmObject
    {
        public IList<RealmDice> DiceEntries { get; }
        public int ModValue { get; set; }
        public int FilterState { get; set; }
        public int ExtraDice { get; set; }
        public DateTimeOffset Created { get; set; }
    }
}
