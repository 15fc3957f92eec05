namespace Xd6.Lib.Enums
{
    /// <summary>
    /// D6, D_ADV and DICE33 are all six-sided; the rest are the RPG screen's kinds.
    /// </summary>
    public enum DICE_TYPES
    {
        D6,
        D_ADV,
        DICE33,
        D4,
        D8,
        D10,
        D00,
        D12,
        D20,
        D100,
        DF
    }
}
