/*
 * Holds a pool of dice and reports on it: sums, per-face counts of kept and discarded dice, and
 * the kept total. It also writes log entries through DiceLogRepository. DiceList stays null until
 * InitDice or a subclass fills it, and each reader here then returns zero or six zero counts.
 * Count methods use six buckets for faces 1 to 6, where the first also holds values below 1 and
 * the last values above 6. As a result, the six kept counts always add up to GetTotalDice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xd6.Lib.DiceClasses;
using Xd6.Lib.Enums;
using Xd6.Lib.Models;
using Xd6.Lib.Models.Logs;
using Xd6.Lib.Repositories;
using static Xd6.Lib.Enums.FILTER_STATES;

namespace Xd6.Lib
{
    public class DiceManager
    {
        /// <summary>
        /// Null until InitDice or a subclass assigns it; a subclass may swap in a whole new list.
        /// </summary>
        protected List<Dice> DiceList;
        /// <summary>
        /// Sent with each log entry; DiceManagerAdv adds it to the size of the next pool.
        /// </summary>
        public int ExtraDice { get; set; }

        public void InitDice(DICE_TYPES diceType, int qty)
        {
            // A new list replaces the old one, so earlier dice and their flags are dropped. A qty
            // of 0 or less leaves the list empty.
            DiceList = new List<Dice>();
            GenerateDice(diceType, qty);
        }

        private void GenerateDice(DICE_TYPES diceType, int qty)
        {
            for (int x = 0; x < qty; x++)
            {
                DiceList.Add(new Dice(diceType));
            }
        }

        public void ClearList()
        {
            DiceList?.Clear();
            // The logs are cleared even when no dice list exists yet.
            DiceLogRepository diceLog = new DiceLogRepository();
            diceLog.ClearAllLogs();
        }

        public int SumDice()
        {
            // Adds the Value of every die, discarded ones included.
            return DiceList?.Sum(dice => dice.Value) ?? 0;
        }

        public int SumDiceD3()
        {
            int total = 0;
            if (DiceList != null)
            {
                foreach (Dice dice in DiceList)
                {
                    // Faces map in pairs: with dice 2, 5 and 6 the total is 1 + 3 + 3 = 7. Values
                    // outside 1 to 6 add nothing, and discarded dice are counted.
                    switch (dice.Value)
                    {
                        case 1:
                        case 2:
                            total += 1;
                            break;
                        case 3:
                        case 4:
                            total += 2;
                            break;
                        case 5:
                        case 6:
                            total += 3;
                            break;
                    }
                }
            }
            return total;
        }


        public List<string> GetTotals()
        {
            if (DiceList != null)
            {
                // Entry i is the kept count for face i + 1 as text, using the same buckets as
                // GetTotalInts.
                return new List<string>()
                {
                    ( DiceList.Count(x => x.Value <=1 && x.Discarded == false) ).ToString(),
                    ( DiceList.Count(x => x.Value == 2 && x.Discarded == false) ).ToString(),
                    ( DiceList.Count(x => x.Value == 3 && x.Discarded == false) ).ToString(),
                    ( DiceList.Count(x => x.Value == 4 && x.Discarded == false) ).ToString(),
                    ( DiceList.Count(x => x.Value == 5 && x.Discarded == false) ).ToString(),
                    ( DiceList.Count(x => x.Value >= 6 && x.Discarded == false) ).ToString()
                };
            }
            else return new List<string>() { "0", "0", "0", "0", "0", "0" };
        }

        public List<string> GetTotalsDiscarded()
        {
            if (DiceList != null)
            {
                return new List<string>()
                {
                    ( DiceList.Count(x => x.Value <=1 && x.Discarded)).ToString(),
                    ( DiceList.Count(x => x.Value == 2 && x.Discarded) ).ToString(),
                    ( DiceList.Count(x => x.Value == 3 && x.Discarded) ).ToString(),
                    ( DiceList.Count(x => x.Value == 4 && x.Discarded) ).ToString(),
                    ( DiceList.Count(x => x.Value == 5 && x.Discarded) ).ToString(),
                    ( DiceList.Count(x => x.Value >= 6 && x.Discarded) ).ToString()
                };
            }
            else return new List<string>() { "0", "0", "0", "0", "0", "0" };
        }

        public int[] GetTotalInts()
        {
            if (DiceList != null)
            {
                return new int[]
                {
                    DiceList.Count(x => x.Value <=1 && x.Discarded == false) ,
                    DiceList.Count(x => x.Value ==2 && x.Discarded == false),
                    DiceList.Count(x => x.Value ==3 && x.Discarded == false),
                    DiceList.Count(x => x.Value ==4 && x.Discarded == false),
                    DiceList.Count(x => x.Value ==5 && x.Discarded == false),
                    DiceList.Count(x => x.Value >=6 && x.Discarded == false)
                };
            }
            else return new int[6] { 0, 0, 0, 0, 0, 0 };
        }

        public int[] GetTotalDiscardedInts()
        {
            if (DiceList != null)
            {
                return new int[]
                {
                    DiceList.Count(x => x.Value <=1 && x.Discarded),
                    DiceList.Count(x => x.Value ==2 && x.Discarded),
                    DiceList.Count(x => x.Value ==3 && x.Discarded),
                    DiceList.Count(x => x.Value ==4 && x.Discarded),
                    DiceList.Count(x => x.Value ==5 && x.Discarded),
                    DiceList.Count(x => x.Value >=6 && x.Discarded)
                };
            }
            else return new int[6] { 0, 0, 0, 0, 0, 0 };
        }

        public int GetTotalDice()
        {
            // Counts the dice not discarded, which DiceManagerAdv.RollDice uses for the size of
            // the next pool.
            return DiceList?.Count(dice => dice.Discarded == false) ?? 0;
        }

        public void AddDiceLog(string detail, string roundName, DiceActionIcons actionIcons, bool newRound = false)
        {
            DiceLogRepository _log = new DiceLogRepository();
            // A new repository is made for each call, and the entry records the current kept
            // counts per face along with ExtraDice.
            _log.AddEntry(detail, GetTotalInts(), ExtraDice, roundName, actionIcons, newRound);
        }
    }
}
