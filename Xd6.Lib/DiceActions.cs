/*
 * Changes a caller's dice in place by shifting each die's ModValue, re-rolling matching dice,
 * unlocking them, and marking them discarded. No state is kept, and each method acts only on the
 * list it is given. Re-rolls lock the dice they roll, so UnlockDice must run before those dice can
 * be re-rolled again.
 */
using System.Collections.Generic;
using Xd6.Lib.DiceClasses;
using Xd6.Lib.Enums;

namespace Xd6.Lib
{
    public class DiceActions
    {
        public void ShiftUp(List<Dice> diceList, bool holdD1)
        {
            // With holdD1, dice showing 1 or less keep their value and the rest move up one. Each
            // die's ModValue is incremented from its own current value.
            if (holdD1)
            {
                foreach (Dice dice in diceList)
                {
                    if (dice.Value > 1)
                    {
                        dice.ModValue++;
                    }
                }
            }
            else
            {
                foreach (Dice dice in diceList)
                    dice.ModValue++;
            }
        }

        public void ShiftDown(List<Dice> diceList)
        {
            foreach (Dice dice in diceList)
                dice.ModValue--;
        }

        public void ReRollDice(List<Dice> diceList, int val)
        {
            foreach (Dice dice in diceList)
            {
                // Locked and discarded dice are skipped, and a rolled die is locked, so a repeat
                // call leaves it alone.
                if (dice.Value == val && !dice.Locked && !dice.Discarded)
                {
                    //Re-roll
                    dice.RollDice(true);
                    dice.Locked = true;
                }
            }
        }

        public void ReRollDice(List<Dice> diceList, List<int> vals)
        {
            // Values are handled in list order. With [1, 2], a 1 that rolls a 2 is already locked
            // when 2 is handled, so it is not rolled twice.
            foreach (var val in vals)
            {
                foreach (Dice dice in diceList)
                {
                    if (dice.Value == val && !dice.Locked && !dice.Discarded)
                    {
                        dice.RollDice(true);
                        dice.Locked = true;
                    }
                }
            }
        }


        public void UnlockDice(List<Dice> diceList)
        {

            foreach (Dice dice in diceList)
            {
                dice.Locked = false;
            }
        }

        public void DiscardDice(List<Dice> diceList, int val)
        {
            foreach (Dice dice in diceList)
            {
                // Value 1 also takes dice below 1, and value 6 takes dice above 6. Discarded is
                // only set here, never cleared.
                if (val == 1 && dice.Value < 1)
                    dice.Discarded = true;
                else if (val == 6 && dice.Value > 6)
                    dice.Discarded = true;
                else if (dice.Value == val)
                    dice.Discarded = true;
            }
        }

        public void DiscardDice(List<Dice> diceList, List<int> vals)
        {
            foreach (var val in vals)
            {
                foreach (Dice dice in diceList)
                {
                    if (val == 1 && dice.Value < 1)
                        dice.Discarded = true;
                    else if (val == 6 && dice.Value > 6)
                        dice.Discarded = true;
                    else if (dice.Value == val)
                        dice.Discarded = true;
                }
            }
        }

        public void DiscardAbove(List<Dice> diceList, int val)
        {
            foreach (Dice dice in diceList)
            {
                // The bound is inclusive. With val 4, dice showing 4, 5 and 6 go, while
                // DiscardBelow with 4 takes 1 to 3.
                if (dice.Value >= val)
                    dice.Discarded = true;
            }
        }

        public void DiscardBelow(List<Dice> diceList, int val)
        {
            foreach (Dice dice in diceList)
            {
                if (dice.Value < val)
                    dice.Discarded = true;
            }
        }
    }
}
