/*
 * Extends the dice pool with rounds, a shared shift value, a filter state, dice-adding functions
 * and undo. Most changing calls first save DiceList, ModValue, FilterState and ExtraDice to
 * DiceUndoRepository, and UndoDice restores the latest snapshot. RollDice starts a round by
 * building a fresh pool from the kept dice plus ExtraDice and clearing the undo history, so undo
 * never reaches back past a roll. PerformFunction runs a function from a table, chosen by index.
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
    public class DiceManagerAdv : DiceManager
    {
        /// <summary>
        /// The signature shared by the functions in _diceFunctions: the face value, the dice added
        /// per trigger, whether to keep triggering, and the round name used in logs.
        /// </summary>
        public delegate void DiceFunction(int value, int addition, bool reTrigger, string roundName);

        private RoundManager _roundManager;
        private DiceUndoRepository _undoRepository;
        private int _modValue;
        public FILTER_STATES FilterState { get; set; }

        /// <summary>
        /// Index 0 is ExplodingDice and index 1 is TeslaDice; PerformFunction with any other index
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, DiceFunction> _diceFunctions;
        public int ModValue
        {
            get => _modValue;
            // Values outside -5 to 5 are ignored and the old value is kept. At 5, ModUp leaves it
            // at 5 and sets the dice to 5 again.
            set => _modValue = (value < -5 || value > 5) ? _modValue : value;
        }

        public int RoundNumber => _roundManager.GetCurrentRound();

        /// <summary>
        /// totalDice holds the counts for faces 1 to 6 in order and needs at least six entries.
        /// With null, no list is made until RollDice.
        /// </summary>
        public DiceManagerAdv(int[] totalDice, int maxRounds)
        {
            _undoRepository = new DiceUndoRepository();
            _roundManager = new RoundManager(maxRounds);

            _diceFunctions = new Dictionary<int, DiceFunction>
            {
                { 0, ExplodingDice },
                { 1, TeslaDice }
            };

            if (totalDice != null) CreateDice(totalDice);
            _undoRepository.Clear();
        }
        private void CreateDice(int[] totalDice)
        {
            DiceList = new List<Dice>();
            for (int val = 0; val < 6; val++)
            {
                for (int count = 0; count < totalDice[val]; count++)
                {
                    // Index val holds the count for face val + 1, so { 2, 0, 0, 0, 0, 1 } gives
                    // two 1s and one 6.
                    DiceList.Add(new Dice(val + 1, DICE_TYPES.D6));
                }
            }
        }

        public void RollDice()
        {
            _undoRepository.Clear();
            // The new pool size is the old pool's non-discarded count plus the extra dice added
            // to the pass, both read before InitDice replaces the list. The new round starts with
            // no extra dice.
            InitDice(DICE_TYPES.D6, GetTotalDice() + ExtraDice);
            ExtraDice = 0;
            // NextRound stops counting at the maximum, and the shift resets so the new pool starts
            // unshifted.
            _roundManager.NextRound();
            ModValue = 0;
        }

        public int TotalDiscarded => DiceList.Count(x => x.Discarded);

        public void ReRoll(int diceVal)
        {
            // Every die showing diceVal is rolled, including locked and discarded ones.
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);
            foreach (Dice dice in DiceList.Where(x => x.Value == diceVal))
            {
                dice.RollDice(true);
            }
        }

        /// <summary>
        /// This saves one snapshot, so a single undo returns to before the whole call. The dice
        /// are picked before any is rolled, so each rolls once.
        /// </summary>
        public void ReRoll(List<int> diceValues)
        {
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);

            foreach (Dice dice in DiceList.Where(x => diceValues.Contains(x.Value)).ToList())
            {
                dice.RollDice(true);
            }
        }

        public void ModUp(bool hold)
        {
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);
            ModValue++;
            // Each die's ModValue is set to the manager's total shift rather than added to. With
            // hold, dice whose OriginalValue is 1 get a shift of 0.
            DiceList.ForEach(x =>
            {
                if (hold && x.OriginalValue == 1) x.ModValue = 0;
                else x.ModValue = ModValue; //move all dice
            });
        }

        public void ModDown(bool hold)
        {
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);
            ModValue--;
            DiceList.ForEach(x =>
            {
                if (hold && x.OriginalValue == 1) x.ModValue = 0;
                else x.ModValue = ModValue; //move all dice
            });
        }

        /// <summary>
        /// Saves no undo snapshot, unlike the discard and shift calls.
        /// </summary>
        public void LockDice(int value)
        {
            foreach (Dice dice in DiceList.Where(dice => dice.Value == value))
            {
                dice.Locked = true;
            }
        }

        public void UnlockDice()
        {
            DiceList.ForEach(x => x.Locked = false);
        }

        public void DiscardDice(int value)
        {
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);
            foreach (Dice dice in DiceList)
            {
                // Value 1 also takes dice below 1, and value 6 takes dice above 6. Flags that are
                // already set stay set.
                if (dice.Value < 1 && value == 1) { dice.Discarded = true; }
                if (dice.Value > 6 && value == 6) { dice.Discarded = true; }
                if (dice.Value == value) dice.Discarded = true;
            }
        }

        public void DiscardAbove(int value)
        {
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);
            // Discarded is assigned rather than only set, so dice below value become kept again,
            // and only one range is discarded after the call.
            DiceList.ForEach(dice => dice.Discarded = dice.Value >= value);
        }
        public void DiscardBelow(int value)
        {
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);
            DiceList.ForEach(dice => dice.Discarded = dice.Value < value);
        }

        public bool UndoDice()
        {
            // A null or empty result leaves the pool as it is and returns false.
            List<Dice> restored = _undoRepository.Undo(out DiceManagerSnapshot snapshot);
            if (restored != null && restored.Any())
            {
                DiceList = restored;
                ModValue = snapshot.ModValue;
                FilterState = (FILTER_STATES)snapshot.FilterState;
                ExtraDice = snapshot.ExtraDice;

                // The applied snapshot is removed from the repository after its values are copied
                // back.
                _undoRepository.RemoveSnapshot(snapshot);
                return true;
            }
            return false;
        }

        public int UndoCount => _undoRepository.GetCount();

        public void PerformFunction(int index, int value, int addition, bool retrigger, string roundName)
        {
            // The snapshot is taken before the function runs, so UndoDice returns to the pool as
            // it was before the function.
            _undoRepository.AddToEntry(DiceList, ModValue, (int)FilterState, ExtraDice);
            _diceFunctions[index].Invoke(value, addition, retrigger, roundName);
        }

        public void ExplodingDice(int val, int addition, bool reTrigger, string roundName)
        {
            List<Dice> newDice = new List<Dice>();

            // With reTrigger, passes repeat until one adds nothing. From the second pass on, each
            // pass first logs how many dice the previous pass added, before newDice is cleared.
            if (reTrigger)
            {
                int index = 0;
                do
                {
                    if (index > 0)
                    {
                        DiceActionIcons icons = new DiceActionIcons();
                        if (val == 1) icons.One = "explode";
                        if (val == 2) icons.Two = "explode";
                        if (val == 3) icons.Three = "explode";
                        if (val == 4) icons.Four = "explode";
                        if (val == 5) icons.Five = "explode";
                        if (val == 6) icons.Six = "explode";
                        AddDiceLog($"Exploded {newDice.Count} Dice", roundName, icons);
                    }
                    newDice.Clear();

                    foreach (Dice dice in DiceList)
                    {
                        if (dice.Value == val && dice.Locked == false)
                        {
                            for (int i = 0; i < addition; i++)
                            {
                                Dice die = new Dice(DICE_TYPES.D6);
                                // A new die stays unlocked only if it shows the same value as its
                                // source, which is val, so only those dice can trigger the next
                                // pass. The source is then locked so it fires once.
                                die.Locked = (dice.Value == die.Value) ? false : true;
                                newDice.Add(die);
                            }
                            dice.Locked = true;
                        }
                    }
                    // New dice are appended after the foreach, since adding to DiceList while
                    // enumerating it would throw.
                    DiceList.AddRange(newDice);
                    index++;
                } while (newDice.Count > 0);
            }
            else
            {
                newDice.Clear();
                foreach (Dice dice in DiceList)
                {
                    if (dice.Value == val && dice.Locked == false)
                    {
                        for (int i = 0; i < addition; i++)
                        {
                            Dice die = new Dice(DICE_TYPES.D6);
                            die.Locked = (dice.Value == die.Value) ? false : true;
                            newDice.Add(die);
                        }
                        dice.Locked = true;
                    }
                }
                DiceList.AddRange(newDice);
            }
        }

        public void TeslaDice(int val, int addition, bool reTrigger, string roundName)
        {
            // No dice are added here; instead ExtraDice grows and feeds the next RollDice. Dice
            // below 1 or above 6 count toward 1 or 6 even when locked. No die is locked, so a
            // second call counts them again. For example, val 6 with addition 2, three unlocked 6s
            // and one 7 adds 8.
            foreach (Dice dice in DiceList)
            {
                if (dice.Value < 1 && val == 1) { ExtraDice += addition; }
                if (dice.Value > 6 && val == 6) { ExtraDice += addition; }
                if (dice.Value == val && dice.Locked == false) { ExtraDice += addition; }
            }
        }

        public void DiscardByVal(int val)
        {
            // In ROUND_DISCARD state the upper range is removed. In ROUND_KEEP the lower range is
            // removed.
            if (FilterState == ROUND_DISCARD)
            {
                DiscardAbove(val);
            }
            else
            {
                DiscardBelow(val);
            }
        }

        public void ModByVal(int val)
        {
        }
    }
}
