using System.Linq;
using System.Text.RegularExpressions;
using Plugin.InAppBilling;
using Xd6.Host;
using Xunit;

namespace Xd6.Tests
{
    /// <summary>
    /// Uses the app through the phone stand-in as a person would: finds a control by what the
    /// screen shows and sends the command with its number.
    /// </summary>
    public class PhoneUser
    {
        public static readonly string[] Faces = { "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX" };

        public Phone Phone { get; }
        public string Screen { get; private set; }
        public App App => Phone.App;

        public PhoneUser()
        {
            CrossInAppBilling.Current.ForSale.Clear();
            CrossInAppBilling.Current.Owned.Clear();
            Phone = new Phone();
            Screen = Phone.Screen();
        }

        public string[] Lines => Screen.Split('\n').Select(x => x.Trim()).ToArray();

        public string Do(string command) => Screen = Phone.Execute(command);

        /// <summary>
        /// The number of the nth control shown as what, for example "button Roll Dice".
        /// </summary>
        public int Number(string what, int nth = 0)
        {
            var found = Regex.Matches(Screen, @"\[(\d+)\] " + Regex.Escape(what) + @"( \(disabled\)| selected)?\r?$", RegexOptions.Multiline);
            Assert.True(found.Count > nth, $"'{what}' is not on the screen:\n{Screen}");
            return int.Parse(found[nth].Groups[1].Value);
        }

        /// <summary>
        /// The number of the first control after the line that reads text, such as a switch's label.
        /// </summary>
        public int NumberAfter(string text)
        {
            var lines = Lines;
            var at = System.Array.IndexOf(lines, text);
            Assert.True(at >= 0, $"'{text}' is not on the screen:\n{Screen}");
            var line = lines.Skip(at + 1).First(x => x.StartsWith("["));
            return int.Parse(line.Substring(1, line.IndexOf(']') - 1));
        }

        public bool Shows(string what) => Regex.IsMatch(Screen, @"\] " + Regex.Escape(what) + @"( \(disabled\)| selected)?\r?$", RegexOptions.Multiline);

        public bool Enabled(string what) => !Lines.Contains($"[{Number(what)}] {what} (disabled)");

        /// <summary>
        /// The six counts shown under the dice, ones first.
        /// </summary>
        public int[] DiceCounts()
        {
            var six = System.Array.FindIndex(Lines, x => x.Contains("dice D6_SIX"));
            return Lines.Skip(six + 1).Take(6).Select(int.Parse).ToArray();
        }

        public string Tap(string what, int nth = 0) => Do($"tap {Number(what, nth)}");

        /// <summary>
        /// Taps the first control whose text starts with start.
        /// </summary>
        public string TapStarting(string start)
        {
            var found = Regex.Match(Screen, @"\[(\d+)\] " + Regex.Escape(start));
            Assert.True(found.Success, $"'{start}' is not on the screen:\n{Screen}");
            return Do($"tap {found.Groups[1].Value}");
        }

        public string Answer(bool yes) => Do(yes ? "yes" : "no");

        public string Back() => Do("back");

        public string PageName => Lines[0].Split(' ', ':')[1];

        /// <summary>
        /// The lines that follow the first line that reads text.
        /// </summary>
        public string[] After(string text, int count) =>
            Lines.SkipWhile(x => x != text).Skip(1).Take(count).ToArray();
    }
}
