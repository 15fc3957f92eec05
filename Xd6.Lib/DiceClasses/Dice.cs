using System;
using System.Collections.Generic;
using Xd6.Lib.Enums;

namespace Xd6.Lib.DiceClasses
{
    /// <summary>
    /// One die. Value is the rolled face plus the shift, so a shifted die can read outside its
    /// faces.
    /// </summary>
    public class Dice
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// Lowest face, highest face and step of each kind; D00 reads 00 to 90 in tens and DF -1 to
        /// +1.
        /// </summary>
        private static readonly Dictionary<DICE_TYPES, (int Min, int Max, int Step, string Name)> Kinds =
            new Dictionary<DICE_TYPES, (int, int, int, string)>
            {
                { DICE_TYPES.D6, (1, 6, 1, "d6") },
                { DICE_TYPES.D_ADV, (1, 6, 1, "d6") },
                { DICE_TYPES.DICE33, (1, 6, 1, "d6") },
                { DICE_TYPES.D4, (1, 4, 1, "d4") },
                { DICE_TYPES.D8, (1, 8, 1, "d8") },
                { DICE_TYPES.D10, (1, 10, 1, "d10") },
                { DICE_TYPES.D00, (0, 90, 10, "d00") },
                { DICE_TYPES.D12, (1, 12, 1, "d12") },
                { DICE_TYPES.D20, (1, 20, 1, "d20") },
                { DICE_TYPES.D100, (1, 100, 1, "d100") },
                { DICE_TYPES.DF, (-1, 1, 1, "dF") },
            };

        public DICE_TYPES DiceType { get; }
        public int OriginalValue { get; set; }
        public int ModValue { get; set; }
        public int Value => OriginalValue + ModValue;
        public bool Locked { get; set; }
        public bool Discarded { get; set; }
        public bool Enabled { get; set; } = true;
        public string Name => Kinds[DiceType].Name;

        public Dice(DICE_TYPES diceType)
        {
            DiceType = diceType;
            RollDice(false);
        }

        public Dice(int value, DICE_TYPES diceType)
        {
            DiceType = diceType;
            OriginalValue = value;
        }

        /// <summary>
        /// How a list shows the die, for example "d20 14".
        /// </summary>
        public override string ToString() => $"{Name} {Value}";

        /// <summary>
        /// A new face in the kind's range; the shift stays.
        /// </summary>
        public void RollDice(bool reRoll)
        {
            var kind = Kinds[DiceType];
            lock (random)
            {
                OriginalValue = kind.Min + random.Next((kind.Max - kind.Min) / kind.Step + 1) * kind.Step;
            }
        }
    }
}
