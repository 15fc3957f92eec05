/*
 * Drives each dice screen end to end through PhoneUser, which finds controls by the text the Phone
 * renders and sends numbered commands to it. Each test builds a new PhoneUser, which empties the
 * in-app billing for-sale and owned lists before making its Phone, so purchases don't carry
 * between tests. Checks read screen lines, or cast the shown page's BindingContext to its view
 * model for values the screen lines don't give. Some checks read App's stored values, or draw a
 * DiceView directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xd6.Dice;
using Xd6.ViewModels;
using Xunit;

namespace Xd6.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void EveryMenuEntryOpensItsScreenAndComesBack()
        {
            var user = new PhoneUser();
            Assert.Equal("MainPage", user.PageName);
            (string button, string page, string control)[] entries =
            {
                ("image button SimpleButton", "StandardDicePage", "button Roll Dice"),
                ("image button AdvancedButton", "KeypadPage", "button Roll"),
                ("image button RpgButton", "RpgDicePage", "button d20"),
                ("image button SpindownButton1", "SpindownPage", "entry \"Player1\""),
                ("image button SpindownButton2", "SpindownPage", "entry \"Player2\""),
                ("toolbar Options", "OptionsMenu", "button Advanced Options"),
            };
            // Each entry is tapped, checked by page name and by a control that page shows, then
            // Back must return to MainPage, so an entry that opens the wrong page or leaves an
            // extra page behind fails.
            foreach (var (button, page, control) in entries)
            {
                user.Tap(button);
                Assert.Equal(page, user.PageName);
                Assert.True(user.Shows(control), user.Screen);
                user.Back();
                Assert.Equal("MainPage", user.PageName);
            }
            // With only MainPage left, Back answers with a message instead of navigating.
            Assert.StartsWith("nothing to go back to", user.Back());

            user.Tap("toolbar Options");
            user.Tap("button Reset All Settings");
            Assert.StartsWith("ALERT Reset All Settings", user.Screen);
            // While the alert is open, other commands are refused with a prompt to answer it;
            // answering no keeps the options page.
            Assert.StartsWith("answer the alert", user.Do("tap 1"));
            user.Answer(false);
            Assert.Equal("OptionsMenu", user.PageName);
            // No control has number 99, so the tap is refused with the usage text.
            Assert.StartsWith("use tap N", user.Do("tap 99"));
            // A button takes no value, so set on it is refused.
            Assert.StartsWith("1 can not be set", user.Do($"set {user.Number("button Advanced Options")} 1"));
        }

        [Fact]
        public void BasicDiceRollTheChosenNumberAndSumThem()
        {
            var user = new PhoneUser();
            user.Tap("image button SimpleButton");
            user.Tap("button 3");
            for (int roll = 0; roll < 2; roll++)
            {
                user.Tap("button Roll Dice");
                // Each face name after "dice D6_" becomes its index in Faces plus one, so D6_FOUR
                // gives 3 + 1 = 4; a name not in Faces gives 0 and fails the range check.
                var faces = Regex.Matches(user.Screen, @"dice D6_(\w+)").Select(m => System.Array.IndexOf(PhoneUser.Faces, m.Groups[1].Value) + 1).ToList();
                Assert.Equal(3, faces.Count);
                Assert.All(faces, f => Assert.InRange(f, 1, 6));
                Assert.Contains($"Dice Sum: {faces.Sum()}", user.Lines);
                // The roll must have finished animating before the shown faces are trusted.
                Assert.False(((StandardDiceViewModel)user.Phone.ShownPage.BindingContext).IsAnimating);
            }

            user.Back();
            user.Tap("toolbar Options");
            // NumberAfter finds the switch under the "Show Dice Sums" label; switching it off must
            // hide the sum line when the simple page is opened again.
            user.Do($"set {user.NumberAfter("Show Dice Sums")} off");
            user.Back();
            user.Tap("image button SimpleButton");
            user.Tap("button 2");
            Assert.DoesNotContain(user.Lines, x => x.StartsWith("Dice Sum"));

            // A d4 on a wide view is drawn in the middle, like the d6 faces.
            var d4 = new DiceView { ViewType = DiceView.DiceViewType.D4, DiceColor = Color.White };
            var drawn = new List<int>();
            var canvas = (SKCanvasView)d4.Content;
            // The handler collects every column x holding at least one pixel with nonzero alpha.
            canvas.PaintSurface += (sender, e) =>
            {
                using (var image = e.Surface.Snapshot())
                using (var bitmap = SKBitmap.FromImage(image))
                    drawn.AddRange(Enumerable.Range(0, bitmap.Width).Where(x => Enumerable.Range(0, bitmap.Height).Any(y => bitmap.GetPixel(x, y).Alpha > 0)));
            };
            canvas.Layout(new Rectangle(0, 0, 300, 200));
            // The midpoint of the leftmost and rightmost drawn columns must lie within 2 of 150,
            // the centre of the 300-wide view; columns 60 to 240 give 150.
            Assert.InRange((drawn.Min() + drawn.Max()) / 2.0, 148, 152);
        }

        [Fact]
        public void KeypadRollsTheTypedNumberOfDice()
        {
            var user = new PhoneUser();
            user.Tap("image button AdvancedButton");
            user.Tap("button Delete");
            Assert.Equal("[1] dice D6_ONE", user.Lines[1]);
            Assert.False(user.Enabled("button Filter"));
            user.Tap("button 1");
            user.Tap("button 2");
            user.Tap("button 5");
            user.Tap("button Delete");
            // Typing 1, 2, 5 then Delete drops the last digit, leaving 12.
            Assert.Equal("12", user.Lines[1]);
            user.Tap("button Roll");
            var counts = user.DiceCounts();
            Assert.Equal(12, counts.Sum());
            // counts[i] dice showed face i + 1, so counts {2, 0, 1, 0, 0, 0} give 2×1 + 1×3 = 5.
            var sum = Enumerable.Range(0, 6).Sum(i => counts[i] * (i + 1));
            Assert.Contains($"Sum Total: {sum}", user.Lines);
            Assert.True(user.Enabled("button Filter"));
            user.Tap("button Sum D6");
            Assert.Equal(sum.ToString(), user.Lines[1]);

            user.Tap("button Filter");
            Assert.Equal("FilterPage", user.PageName);
            // The filter page must show the same counts as the roll it came from.
            Assert.Equal(counts, user.DiceCounts());
        }

        [Fact]
        public void RpgDiceTotalDiscardAndRemove()
        {
            var user = new PhoneUser();
            user.Tap("image button RpgButton");
            user.Tap("button d6");
            user.Tap("button d6");
            user.Tap("button d20");
            user.Tap("button Roll");
            var vm = (RpgDiceViewModel)user.Phone.ShownPage.BindingContext;
            Assert.Contains("2d6", user.Lines);
            Assert.Contains("1d20", user.Lines);
            var d6 = vm.DiceList.Where(x => x.Name == "d6").Select(x => x.Value).ToList();
            Assert.All(d6, v => Assert.InRange(v, 1, 6));
            // DiceSums index 1 holds the d6 group's total here.
            Assert.Equal(d6.Sum().ToString(), vm.DiceSums[1]);
            Assert.Equal(vm.DiceList.Sum(x => x.Value), vm.SumTotal);

            // The lowest die is taken before + and Discard, which must mark it and drop its value
            // from SumTotal.
            var lowest = vm.DiceList.OrderBy(x => x.Value).First();
            user.Tap("button +");
            user.Tap("button Discard");
            Assert.Equal(vm.DiceList.Sum(x => x.Value) - lowest.Value, vm.SumTotal);
            Assert.True(lowest.Discarded);

            // Rows are labelled by each die's text; the third die is tapped and removed, and the
            // 0d20 check shows it was the d20.
            var row = user.Number($"row {vm.DiceList[2]}");
            user.Do($"tap {row}");
            user.Tap("button Remove");
            Assert.Equal(2, vm.DiceList.Count);
            Assert.Contains("0d20", user.Lines);
        }

        [Fact]
        public void LifeCountersCountRenameAndReset()
        {
            var user = new PhoneUser();
            user.Tap("image button SpindownButton2");
            // Player two's counter is shown first, turned to face the far side of the table.
            for (int i = 0; i < 3; i++) user.Tap("button -", 1);
            for (int i = 0; i < 2; i++) user.Tap("button +", 0);
            user.Do($"type {user.Number("entry \"Player2\"")} Eve");
            // Below the renamed entry come player two's 22, then player one's controls and 17.
            Assert.Equal(new[] { "22", "[4] button +", "[5] button -", "[6] entry \"Player1\"", "17" }, user.After("[3] entry \"Eve\"", 5));
            Assert.Equal("Eve", user.App.SpindownNameP2);
            Assert.Equal(17, user.App.SpindownCountP1);

            user.Tap("toolbar Reset");
            Assert.Equal(20, user.App.SpindownCountP1);
            Assert.Equal(20, user.App.SpindownCountP2);
            user.Back();
            user.Tap("image button SpindownButton1");
            // The one-player page shows a single + button.
            Assert.Single(user.Lines, x => x.EndsWith("button +"));
        }
    }
}
