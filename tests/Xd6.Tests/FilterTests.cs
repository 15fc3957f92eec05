/*
 * Drives the whole app through a PhoneUser that taps controls by their on-screen text and reads
 * the screen back as lines, so every assertion depends on exact label wording. RollToFilter opens
 * the advanced keypad, enters a dice count digit by digit, rolls and opens the filter page. The
 * first test walks one pool through re-rolls, explosions, bonus totals, discards, modifiers, undo
 * and the round switches. The second checks that the dice log lists rows newest first and picks up
 * entries written straight to the repository.
 */
using System.Linq;
using Xd6.Lib.Models.Logs;
using Xd6.Lib.Repositories;
using Xd6.ViewModels;
using Xunit;

namespace Xd6.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// Each character of dice becomes its own keypad tap, so "20" taps 2 and then 0 to ask for
        /// twenty dice.
        /// </summary>
        static PhoneUser RollToFilter(string dice)
        {
            var user = new PhoneUser();
            user.Tap("image button AdvancedButton");
            foreach (var digit in dice) user.Tap($"button {digit}");
            user.Tap("button Roll");
            user.Tap("button Filter");
            return user;
        }

        static string Line(PhoneUser user, string start) => user.Lines.First(x => x.StartsWith(start));

        /// <summary>
        /// Takes the first value the screen shows after the "Mod:" label, such as "+1".
        /// </summary>
        static string Mod(PhoneUser user) => user.After("Mod:", 1)[0];

        [Fact]
        public void AFilteredRoundFromTheKeypad()
        {
            var user = RollToFilter("20");
            Assert.Contains("Filter Round Hit", user.Lines);
            Assert.Contains("Mode: Keep", user.Lines);
            var counts = user.DiceCounts();
            Assert.Equal(20, counts.Sum());

            // Tapping a face selects it for the next action; the second tap on the ones further
            // down clears that selection again.
            user.Tap("dice D6_ONE");
            user.Tap("button Re-Roll");
            Assert.Equal(20, user.DiceCounts().Sum());
            Assert.Equal("Action: Re-Roll [1]", Line(user, "Action:"));
            user.Tap("dice D6_ONE");

            // F1 explodes the most common face: every die that shows it adds one more die.
            counts = user.DiceCounts();
            // IndexOf finds the first index holding the largest count, so a tie picks the lowest
            // face; adding one turns the index into a face number.
            var face = System.Array.IndexOf(counts, counts.Max()) + 1;
            var die = $"dice D6_{PhoneUser.Faces[face - 1]}";
            user.Tap(die);
            user.Tap("button Expld");
            // The expected pool is twenty plus that face's count read after the explosion.
            var shown = user.DiceCounts()[face - 1];
            var total = 20 + shown;
            Assert.Equal(total, user.DiceCounts().Sum());
            Assert.Equal($"Action: Expld [{face}]", Line(user, "Action:"));

            // F2 adds two to the next total for each die that shows the face.
            user.Tap("button Add 2");
            // With, say, 24 dice and 4 showing the face, the line must read "The new filter is 24
            // + 8".
            Assert.Equal($"The new filter is {total} + {2 * shown}", Line(user, "The new filter"));
            // Discarding the selected face makes "Multiples of" equal its count; Undo puts it back
            // to 0 while the bonus line stays.
            user.Tap("button Discard Dice");
            Assert.Equal($"Multiples of {shown}", Line(user, "Multiples of"));
            user.Tap("button Undo");
            Assert.Equal($"The new filter is {total} + {2 * shown}", Line(user, "The new filter"));
            Assert.Equal("Multiples of 0", Line(user, "Multiples of"));
            user.Tap(die);

            // From 0, M- logs "Mod -1"; three M+ and one M- give −1 + 3 − 1 = +1; Undo drops only
            // that last M-, leaving +2.
            user.Tap("button M-");
            Assert.Equal("Action: Mod -1", Line(user, "Action:"));
            for (int i = 0; i < 3; i++) user.Tap("button M+");
            user.Tap("button M-");
            Assert.Equal("+1", Mod(user));
            Assert.Equal("Action: Mod +1", Line(user, "Action:"));
            user.Tap("button Undo");
            Assert.Equal("+2", Mod(user));

            // In Keep mode 4+ counts the dice in the first three buckets, and it disables 2+ and
            // M+ until Undo; after switching to Discard it counts the last three buckets instead.
            counts = user.DiceCounts();
            user.Tap("button 4+");
            Assert.Equal($"Multiples of {counts[0] + counts[1] + counts[2]}", Line(user, "Multiples of"));
            Assert.False(user.Enabled("button 2+"));
            Assert.False(user.Enabled("button M+"));
            user.Tap("button Undo");
            Assert.True(user.Enabled("button M+"));
            user.Tap("button Discard");
            Assert.Contains("Mode: Discard", user.Lines);
            user.Tap("button 4+");
            Assert.Equal($"Multiples of {counts[3] + counts[4] + counts[5]}", Line(user, "Multiples of"));

            // The round switches set the mode of each new round: Wound keeps, Save discards.
            user.TapStarting("button ROLL TO Wound");
            Assert.Contains("Filter Round Wound", user.Lines);
            Assert.Contains("Mode: Keep", user.Lines);
            Assert.Equal("0", Mod(user));
            user.Tap("button 6+");
            user.TapStarting("button ROLL TO Save");
            Assert.Contains("Mode: Discard", user.Lines);
            user.Tap("button 6+");
            user.TapStarting("button ROLL TO FNP");
            Assert.Contains("Filter Round FNP", user.Lines);
            Assert.False(user.Enabled("button END"));
        }

        [Fact]
        public void TheLogListsTheRoundNewestFirst()
        {
            var user = RollToFilter("6");
            user.Tap("button M+");
            user.Tap("toolbar Logs");
            Assert.Equal("DiceLogPage", user.PageName);
            // Log rows are the screen lines that contain "] row ", numbered from [1] for the
            // newest entry.
            var rows = user.Lines.Where(x => x.Contains("] row ")).ToList();
            Assert.Equal(2, rows.Count);
            Assert.StartsWith("[1] row Hit | Mod +1 | Total 6 | ", rows[0]);
            Assert.StartsWith("[2] row Hit | Rolled 6 Dice | Total 6 | ", rows[1]);

            // An entry written straight to the repository appears once RefreshLogs runs, so the
            // log page reads the repository again on refresh instead of keeping its own copy.
            new DiceLogRepository().AddEntry("Mod +2", new[] { 0, 0, 0, 0, 0, 6 }, 0, "Hit", new DiceActionIcons());
            ((DiceLogViewModel)user.Phone.ShownPage.BindingContext).RefreshLogs.Execute(null);
            Assert.Equal(3, user.Phone.Screen().Split('\n').Count(x => x.Contains("] row ")));
        }
    }
}
