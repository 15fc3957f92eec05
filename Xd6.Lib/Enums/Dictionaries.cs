using System.Collections.Generic;
using System.Linq;

namespace Xd6.Lib.Enums
{
    /// <summary>
    /// DiceTypeDict stores a dice kind as a byte; DiceByteTypeDict is its inverse.
    /// </summary>
    public static class Dictionaries
    {
        public static readonly Dictionary<DICE_TYPES, byte> DiceTypeDict =
            System.Enum.GetValues(typeof(DICE_TYPES)).Cast<DICE_TYPES>().ToDictionary(x => x, x => (byte)x);

        public static readonly Dictionary<byte, DICE_TYPES> DiceByteTypeDict =
            DiceTypeDict.ToDictionary(x => x.Value, x => x.Key);
    }
}
