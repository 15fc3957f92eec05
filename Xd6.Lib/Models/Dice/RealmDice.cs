namespace Xd6.Lib.Models.Dice
{
    /// <summary>
    /// One die as an undo snapshot stores it; DiceType is the byte from Dictionaries.DiceTypeDict.
    /// </summary>
    public class RealmDice : Realms.RealmObject
    {
        public byte DiceType { get; set; }
        public int Value { get; set; }
        public int OriginalValue { get; set; }
        public int ModValue { get; set; }
        public bool Enabled { get; set; }
        public bool Locked { get; set; }
        public bool Discarded { get; set; }
    }
}
