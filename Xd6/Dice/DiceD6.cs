/*
 * Wraps a die roll from the library's Dice base class and picks the one-to-six face picture for
 * it. The base constructor sets Value, and the constructor then looks that value up in
 * DiceTypeDict.
 */
using System.Collections.Generic;
using Xd6.Lib.DiceClasses;
using Xd6.Lib.Enums;

namespace Xd6.Dice
{
    public class DiceD6 : Xd6.Lib.DiceClasses.Dice
    {
        public DiceView.DiceViewType DiceViewType { get; set; } = DiceView.DiceViewType.D6_ONE;

        private readonly Dictionary<int, DiceView.DiceViewType> DiceTypeDict = new Dictionary<int, DiceView.DiceViewType>
        {
            {1, DiceView.DiceViewType.D6_ONE },
            {2, DiceView.DiceViewType.D6_TWO },
            {3, DiceView.DiceViewType.D6_THREE },
            {4, DiceView.DiceViewType.D6_FOUR },
            {5, DiceView.DiceViewType.D6_FIVE },
            {6, DiceView.DiceViewType.D6_SIX },
        };

        public DiceD6(int maxValue) : base(DICE_TYPES.DICE33)
        {
            // The dictionary indexer throws KeyNotFoundException for any Value outside 1 to 6.
            DiceViewType = DiceTypeDict[Value];
        }
    }
}
