/*
 * Counts rounds from 0 up to a set maximum and gives a colour code for the current round.
 */
using System.Collections.Generic;

namespace Xd6.Lib
{
    public class RoundManager
    {
        int CurrentRound;
        int MaxRounds;
        Dictionary<int, string> RoundColor = new Dictionary<int, string>()
        {
            {0, "000000"},
            {1, "444444"},
            {2, "440000"},
            {3, "004400"},
            {4, "000044"},
            {5, "222222"},
        };
        public RoundManager(int numberOfRounds)
        {
            Init(numberOfRounds);
        }

        /// <summary>
        /// Also restarts the count at round 0.
        /// </summary>
        public void Init(int numberOfRounds)
        {
            MaxRounds = numberOfRounds;
            CurrentRound = 0;
        }
        public int GetCurrentRound() => CurrentRound;

        /// <summary>
        /// Returns false and stays put once the maximum is reached. With MaxRounds 3, calls move
        /// the round to 1, 2 and 3, then return false.
        /// </summary>
        public bool NextRound()
        {
            if (CurrentRound >= MaxRounds)
            {
                return false;
            }
            else
            {
                CurrentRound++;
                return true;
            }
        }

        /// <summary>
        /// Colours exist for rounds 0 to 5; later rounds take them again from the first.
        /// </summary>
        public string GetRoundColor() => RoundColor[CurrentRound % RoundColor.Count];
    }
}
