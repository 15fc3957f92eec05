/*
 * Two states a round's filter can take: keep or discard.
 */
namespace Xd6.Lib.Enums
{
    public enum FILTER_STATES
    {
        ROUND_KEEP,
        ROUND_DISCARD
    }
}
