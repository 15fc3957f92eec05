/*
 * Unit tests for the dice library without any screen. The tests build pools, either directly as
 * Dice lists or as DiceManagerAdv instances seeded with per-face counts. They check shift
 * modifiers, discards under each filter state, explosions, bonus dice, undo, rolling, rerolls, log
 * marking, the bulk DiceActions, the DiceCommand rules, RoundManager and single dice of other
 * kinds. GetTotals reports six strings, one per bucket, where bucket i holds the dice reading i +
 * 1. Shifted values below one fall into the first bucket and values above six into the last.
 */
using System.Collections.Generic;
using System.Linq;
using Xd6.Lib;
using Xd6.Lib.Enums;
using Xd6.Lib.Models.Logs;
using Xd6.Lib.Repositories;
using Xunit;

namespace Xd6.Tests
{
    using Dice = Xd6.Lib.DiceClasses.Dice;

    public class LibTests
    {
        /// <summary>
        /// Builds d6 dice with fixed starting faces so the bulk actions can be checked value by
        /// value.
        /// </summary>
        static List<Dice> Pool(params int[] faces) => faces.Select(f => new Dice(f, DICE_TYPES.D6)).ToList();

        [Fact]
        public void PlainPoolRollsSumsAndBucketsShiftedDice()
        {
            // A fresh manager reports six zero buckets; after five dice are rolled the sum must
            // match the face-weighted counts, so counts {1,0,2,0,0,2} must sum to 1 + 6 + 12 = 19.
            var plain = new DiceManager();
            Assert.Equal(new[] { "0", "0", "0", "0", "0", "0" }, plain.GetTotals());
            plain.InitDice(DICE_TYPES.D6, 5);
            var counts = plain.GetTotalInts();
            Assert.Equal(5, counts.Sum());
            Assert.Equal(Enumerable.Range(0, 6).Sum(i => counts[i] * (i + 1)), plain.SumDice());

            // One die per face sums to 21, and the d3 sum of 12 is 1+1+2+2+3+3, each face mapped
            // to half its value rounded up.
            var pool = new DiceManagerAdv(new[] { 1, 1, 1, 1, 1, 1 }, 4);
            Assert.Equal(21, pool.SumDice());
            Assert.Equal(12, pool.SumDiceD3());
            // Two ModDown calls turn the faces into −1 to 4: −1, 0 and 1 share the first bucket,
            // and the d3 sum counts only 1, 2, 3 and 4.
            pool.ModDown(false);
            pool.ModDown(false);
            // -1 and 0 count as ones and add nothing to the d3 sum; 4 is the shifted six.
            Assert.Equal(new[] { "3", "1", "1", "1", "0", "0" }, pool.GetTotals());
            Assert.Equal(1 + 1 + 2 + 2, pool.SumDiceD3());
            // Four ModUp calls from −2 reach +2, giving values 3 to 8, so 6, 7 and 8 all land in
            // the last bucket.
            pool.ModUp(false);
            pool.ModUp(false);
            pool.ModUp(false);
            pool.ModUp(false);
            Assert.Equal(new[] { "0", "0", "1", "1", "1", "3" }, pool.GetTotals());

            // ClearList empties both the pool and the shared log repository that AddDiceLog wrote
            // to.
            pool.AddDiceLog("Rolled", "Hit", new DiceActionIcons());
            pool.ClearList();
            Assert.Empty(new DiceLogRepository().GetEntries());
            Assert.Equal(0, pool.GetTotalDice());
        }

        [Fact]
        public void ModifiersHoldOnesAndStopAtFive()
        {
            // ModUp(true) leaves the one at one and moves the three to four; two ModDown calls
            // then take the one to −1, in the first bucket, and the four to two.
            var pool = new DiceManagerAdv(new[] { 1, 0, 1, 0, 0, 0 }, 4);
            pool.ModUp(true);
            Assert.Equal(new[] { "1", "0", "0", "1", "0", "0" }, pool.GetTotals());
            pool.ModDown(false);
            pool.ModDown(false);
            Assert.Equal(-1, pool.ModValue);
            Assert.Equal(new[] { "1", "1", "0", "0", "0", "0" }, pool.GetTotals());
            // The modifier stops at +5 however many ModUp calls follow, and at −5 going down.
            for (int i = 0; i < 8; i++) pool.ModUp(false);
            Assert.Equal(5, pool.ModValue);
            Assert.Equal(new[] { "0", "0", "0", "0", "0", "2" }, pool.GetTotals());
            for (int i = 0; i < 12; i++) pool.ModDown(true);
            Assert.Equal(-5, pool.ModValue);
        }

        [Fact]
        public void DiscardsFollowTheFilterState()
        {
            // In ROUND_KEEP, DiscardByVal(4) discards the faces below four; in ROUND_DISCARD it
            // discards four and up, and the first three come back, so only the second call's three
            // discards remain.
            var pool = new DiceManagerAdv(new[] { 1, 1, 1, 1, 1, 1 }, 4);
            pool.FilterState = FILTER_STATES.ROUND_KEEP;
            pool.DiscardByVal(4);
            Assert.Equal(new[] { "0", "0", "0", "1", "1", "1" }, pool.GetTotals());
            pool.FilterState = FILTER_STATES.ROUND_DISCARD;
            pool.DiscardByVal(4);
            Assert.Equal(new[] { "1", "1", "1", "0", "0", "0" }, pool.GetTotals());
            Assert.Equal(3, pool.TotalDiscarded);

            // No die reads above 7 here, so DiscardAbove changes nothing; after ModUp the values
            // are 2 to 7.
            pool.DiscardAbove(7);
            pool.ModUp(false);
            pool.DiscardDice(6);
            // The shifted six reads 7 and goes with the sixes.
            Assert.Equal(new[] { "0", "1", "1", "1", "1", "0" }, pool.GetTotals());
            Assert.Equal(new[] { "0", "0", "0", "0", "0", "2" }, pool.GetTotalsDiscarded());
            // Below and above reassign every die, so the discarded sixes come back.
            pool.DiscardBelow(3);
            // DiscardBelow(3) discards only the die reading two, so the bound itself is kept.
            Assert.Equal(new[] { "0", "0", "1", "1", "1", "2" }, pool.GetTotals());
        }

        [Fact]
        public void ExplodingAndBonusDice()
        {
            // With first argument 0, face 6 and quantity 2, each of the three sixes adds two dice,
            // nine in all.
            var pool = new DiceManagerAdv(new[] { 0, 0, 0, 0, 0, 3 }, 4);
            pool.PerformFunction(0, 6, 2, false, "Hit");
            Assert.Equal(3 + 6, pool.GetTotalDice());

            var retrigger = new DiceManagerAdv(new[] { 2, 0, 0, 0, 0, 3 }, 4);
            retrigger.PerformFunction(0, 6, 4, true, "Hit");
            // Every six, old or new, explodes exactly once.
            Assert.Equal(5 + 4 * retrigger.GetTotalInts()[5], retrigger.GetTotalDice());

            var bonus = new DiceManagerAdv(new[] { 0, 0, 0, 0, 0, 2 }, 4);
            // With first argument 1, the two sixes, read as 7 after ModUp, add 2 each to ExtraDice
            // instead of to the pool, which stays at two dice.
            bonus.ModUp(false);
            bonus.PerformFunction(1, 6, 2, false, "Hit");
            Assert.Equal(4, bonus.ExtraDice);
            Assert.Equal(2, bonus.GetTotalDice());
        }

        [Fact]
        public void UndoRestoresDiceShiftStateAndExtraDice()
        {
            // PerformFunction, the two ModUp calls and the discard each add one undo step; the
            // FilterState assignments add none, so the count is four.
            var pool = new DiceManagerAdv(new[] { 0, 0, 1, 0, 0, 2 }, 4);
            pool.PerformFunction(1, 6, 1, false, "Hit");
            pool.FilterState = FILTER_STATES.ROUND_DISCARD;
            pool.ModUp(false);
            pool.ModUp(false);
            pool.FilterState = FILTER_STATES.ROUND_KEEP;
            pool.DiscardDice(6);
            Assert.Equal(4, pool.UndoCount);

            // Two undos remove the discard and one ModUp; the undo also brings back the
            // FilterState that was set before that ModUp, and the three returns to four.
            Assert.True(pool.UndoDice());
            Assert.True(pool.UndoDice());
            Assert.Equal(1, pool.ModValue);
            Assert.Equal(FILTER_STATES.ROUND_DISCARD, pool.FilterState);
            Assert.Equal(2, pool.ExtraDice);
            Assert.Equal(new[] { "0", "0", "0", "1", "0", "2" }, pool.GetTotals());

            // The last two undos reach the seeded pool with no extra dice, and a further undo
            // reports false.
            Assert.True(pool.UndoDice());
            Assert.True(pool.UndoDice());
            Assert.Equal(0, pool.ExtraDice);
            Assert.False(pool.UndoDice());
        }

        [Fact]
        public void RollingKeepsOnlyKeptDiceAndCountsRounds()
        {
            // The round maximum here is 2; the ones are discarded before the roll.
            var pool = new DiceManagerAdv(new[] { 2, 0, 0, 3, 0, 0 }, 2);
            pool.DiscardDice(1);
            pool.ModUp(false);
            pool.TeslaDice(5, 1, false, "Hit");
            // The roll leaves six dice and clears extra dice, modifier and undo history.
            // RoundNumber then counts up once per roll and stops at the maximum of 2.
            pool.RollDice();
            Assert.Equal(6, pool.GetTotalDice());
            Assert.Equal(0, pool.ExtraDice);
            Assert.Equal(0, pool.ModValue);
            Assert.Equal(0, pool.UndoCount);
            Assert.Equal(1, pool.RoundNumber);
            pool.RollDice();
            pool.RollDice();
            Assert.Equal(2, pool.RoundNumber);
            // Only the first six entries of GetTotalInts are checked; each holds between 0 and 6
            // dice.
            Assert.All(pool.GetTotalInts().Take(6), n => Assert.InRange(n, 0, 6));

            // Rerolling ones and twos rolls each die once: a one that comes up two stays, so
            // about a sixth of the dice read two.
            var ones = new DiceManagerAdv(new[] { 600, 0, 0, 0, 0, 0 }, 4);
            ones.ReRoll(new List<int> { 1, 2 });
            Assert.InRange(ones.GetTotalInts()[1], 50, 150);
        }

        [Fact]
        public void LogMarksChangesAgainstTheNewestEntry()
        {
            // Clears first because the repository is shared by the whole process and other tests
            // write to it.
            var log = new DiceLogRepository();
            log.ClearAllLogs();
            // Each entry is marked against the one before it: in the second, ones fell (dicedown),
            // twos rose (diceup) and threes did not change (empty string). The first entry, with
            // nothing before it, and the third, added with true, carry null icons.
            log.AddEntry("Rolled 6 Dice", new[] { 1, 1, 1, 1, 1, 1 }, 0, "", new DiceActionIcons());
            log.AddEntry("Re-Roll [1]", new[] { 0, 2, 1, 1, 1, 1 }, 2, "Hit", new DiceActionIcons());
            log.AddEntry("Rolled 6 Dice", new[] { 0, 0, 3, 1, 1, 1 }, 0, "Wound", new DiceActionIcons(), true);

            var entries = log.GetEntries();
            Assert.Equal("1", entries[0].RoundName);
            Assert.Null(entries[0].ModifierIcons.One);
            Assert.Equal("dicedown", entries[1].ModifierIcons.One);
            Assert.Equal("diceup", entries[1].ModifierIcons.Two);
            Assert.Equal(string.Empty, entries[1].ModifierIcons.Three);
            // DiceCount is the sum of the six counts, and NextExtra keeps the 2 passed in.
            Assert.Equal(6, entries[1].DiceCount);
            Assert.Equal(2, entries[1].NextExtra);
            Assert.Null(entries[2].ModifierIcons.Three);
            log.ClearAllLogs();
        }

        [Fact]
        public void BulkActionsShiftRerollAndDiscard()
        {
            // ShiftUp with true holds the one at 1; the two ShiftDown calls then take it to −1, so
            // values can fall below one.
            var actions = new DiceActions();
            var dice = Pool(1, 2, 6);
            actions.ShiftUp(dice, true);
            Assert.Equal(new[] { 1, 3, 7 }, dice.Select(d => d.Value));
            actions.ShiftDown(dice);
            actions.ShiftDown(dice);
            Assert.Equal(new[] { -1, 1, 5 }, dice.Select(d => d.Value));

            // DiscardDice with a value discards dice reading at or below it (−1 and 1 here); the
            // list form discards only exact matches.
            actions.DiscardDice(dice, 1);
            Assert.Equal(new[] { true, true, false }, dice.Select(d => d.Discarded));
            var more = Pool(2, 4, 6);
            actions.DiscardDice(more, new List<int> { 2, 6 });
            Assert.Equal(new[] { true, false, true }, more.Select(d => d.Discarded));
            var bounds = Pool(3, 4, 5);
            // DiscardBelow excludes its bound and DiscardAbove includes it, and earlier discards
            // stay set.
            actions.DiscardBelow(bounds, 4);
            Assert.Equal(new[] { true, false, false }, bounds.Select(d => d.Discarded));
            actions.DiscardAbove(bounds, 5);
            Assert.Equal(new[] { true, false, true }, bounds.Select(d => d.Discarded));

            // The discarded die is skipped and stays unlocked, while each rerolled one or two ends
            // up locked with a value from 1 to 6.
            var reroll = Pool(1, 1, 2, 3);
            reroll[1].Discarded = true;
            actions.ReRollDice(reroll, new List<int> { 1, 2 });
            Assert.Equal(new[] { true, false, true, false }, reroll.Select(d => d.Locked));
            Assert.All(reroll, d => Assert.InRange(d.Value, 1, 6));
            actions.UnlockDice(reroll);
            actions.ReRollDice(reroll, 3);
            Assert.True(reroll[3].Locked);
        }

        [Fact]
        public void CommandsAddDiceByRule()
        {
            // CommandDict maps each action to a delegate taking the pool, the action, a face and a
            // quantity. With Roll_Additional each six adds three dice; the sixes are counted after
            // the call, so sixes among the new dice count too.
            var command = new DiceCommand();
            var explode = Pool(6, 6, 2);
            command.CommandDict[DiceCommand.DiceCommandAction.Roll_Additional](explode, DiceCommand.DiceCommandAction.Roll_Additional, 6, 3);
            Assert.Equal(3 + 3 * explode.Count(d => d.Value == 6), explode.Count);

            var pass = Pool(6, 6, 2);
            // Add_To_Pass appends three locked dice for each of the two sixes, giving 3 + 6 = 9.
            command.CommandDict[DiceCommand.DiceCommandAction.Add_To_Pass](pass, DiceCommand.DiceCommandAction.Add_To_Pass, 6, 3);
            Assert.Equal(9, pass.Count);
            Assert.All(pass.Skip(3), d => Assert.True(d.Locked));
        }

        [Fact]
        public void RoundsStopAtTheMaximum()
        {
            // NextRound returns true until the maximum is reached and then false, leaving the
            // round at the maximum; the colour strings are the exact values expected.
            var rounds = new RoundManager(2);
            Assert.Equal("000000", rounds.GetRoundColor());
            Assert.True(rounds.NextRound());
            Assert.True(rounds.NextRound());
            Assert.False(rounds.NextRound());
            Assert.Equal(2, rounds.GetCurrentRound());
            Assert.Equal("440000", rounds.GetRoundColor());
            var many = new RoundManager(7);
            for (int i = 0; i < 7; i++) many.NextRound();
            Assert.Equal("444444", many.GetRoundColor());
        }

        [Fact]
        public void DiceRollInTheirKindsRange()
        {
            // Fifty draws per kind check the ranges: DF gives −1 to 1, D00 multiples of ten, D100
            // 1 to 100.
            for (int i = 0; i < 50; i++)
            {
                Assert.InRange(new Dice(DICE_TYPES.DF).Value, -1, 1);
                Assert.Equal(0, new Dice(DICE_TYPES.D00).Value % 10);
                Assert.InRange(new Dice(DICE_TYPES.D100).Value, 1, 100);
            }
            // RollDice(true) applies the die's own ModValue on top of its fresh roll, so Value is
            // OriginalValue + 2.
            var die = new Dice(3, DICE_TYPES.D20) { ModValue = 2 };
            die.RollDice(true);
            Assert.Equal(die.OriginalValue + 2, die.Value);
            Assert.Equal("d20", die.Name);
        }
    }
}
