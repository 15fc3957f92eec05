/*
 * Maps each DiceCommandAction to a method that adds new D6 dice to a list for every unlocked die
 * showing a given value. Each triggering die is locked, so it adds dice only once.
 */
using System.Collections.Generic;
using Xd6.Lib.DiceClasses;
using Xd6.Lib.Enums;

namespace Xd6.Lib
{
    public class DiceCommand
    {
        public delegate void DiceDelegate(List<Dice> dicelist, DiceCommandAction action, int value, int dice);

        public enum DiceCommandAction
        {
            Roll_Additional,
            Add_To_Pass
        }

        public DiceDelegate del;
        public Dictionary<DiceCommandAction, DiceDelegate> CommandDict;

        public DiceCommand()
        {
            CommandDict = new Dictionary<DiceCommandAction, DiceDelegate>();
            CommandDict.Add(DiceCommandAction.Add_To_Pass, AddToExtra);
            CommandDict.Add(DiceCommandAction.Roll_Additional, RollAdditional);
        }

        /// <summary>
        /// Passes repeat until one adds nothing. New dice are not locked, so any that show val
        /// trigger the next pass. With addition 1 and two unlocked 6s, pass one adds two dice, and
        /// if one of them shows 6, pass two adds one more. With addition 0 nothing is added or
        /// locked, and the loop ends.
        /// </summary>
        public void RollAdditional(List<Dice> diceList, DiceCommandAction action, int val, int addition)
        {
            List<Dice> newDice = new List<Dice>();

            do
            {
                newDice.Clear();
                foreach (Dice dice in diceList)
                {
                    if (dice.Value == val)
                    {
                        if (dice.Locked == false)
                        {
                            for (int i = 0; i < addition; i++)
                            {
                                newDice.Add(new Dice(DICE_TYPES.D6));
                                dice.Locked = true;
                            }
                        }
                    }
                }
                // New dice are collected separately and appended after the foreach, since adding
                // to diceList while enumerating it would throw.
                diceList.AddRange(newDice);
            } while (newDice.Count > 0);
        }

        /// <summary>
        /// This runs a single pass, and the new dice are created locked, so none of them can
        /// trigger.
        /// </summary>
        public void AddToExtra(List<Dice> diceList, DiceCommandAction action, int val, int addition)
        {
            List<Dice> newDice = new List<Dice>();
            newDice.Clear();

            foreach (Dice dice in diceList)
            {
                if (dice.Value == val)
                {
                    if (dice.Locked == false)
                    {
                        for (int i = 0; i < addition; i++)
                        {
                            newDice.Add(new Dice(DICE_TYPES.D6) { Locked = true });
                            dice.Locked = true;
                        }
                    }
                }
            }
            diceList.AddRange(newDice);
        }
    }
}
