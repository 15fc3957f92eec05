/*
 * End-to-end tests of the options pages, the paid upgrade and the rewarded ad, run through
 * PhoneUser against the app and the billing and ad plugin objects it reaches. Controls are
 * addressed by the number printed beside their text, so labels, entries and picker strings must
 * match the screen exactly. The tests check that settings carry into the roll and filter screens,
 * that reset restores defaults but keeps the upgrade, that purchase and restore succeed or fail
 * depending on what is offered for sale, that the colour picker validates and saves a hex value,
 * and that a rewarded ad hides banners.
 */
using System.Linq;
using System.Text.RegularExpressions;
using MarcTron.Plugin;
using Plugin.InAppBilling;
using Xunit;

namespace Xd6.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Finds the control number that follows a label and sends it a set command with the given
        /// value.
        /// </summary>
        static void Switch(PhoneUser user, string label, string value) => user.Do($"set {user.NumberAfter(label)} {value}");

        static void RollToFilter(PhoneUser user)
        {
            user.Tap("image button AdvancedButton");
            user.Tap("button 9");
            user.Tap("button Roll");
            user.Tap("button Filter");
        }

        [Fact]
        public void OptionsReachTheScreens()
        {
            var user = new PhoneUser();
            user.Tap("toolbar Options");
            Switch(user, "Hold D1 on M+", "off");
            Switch(user, "Show Dice Sums", "off");
            Switch(user, "Dice Roll Time", "120");
            Assert.Equal(120, user.App.DiceRollSpeed);
            user.Tap("button Advanced Options");
            // The label carries the current value, 4, so it must match before the maximum changes
            // to 2.
            Switch(user, "Max number of rounds: 4", "2");
            // Renaming the first round to "Attack" gives its switch that label, which the next
            // line turns on.
            user.Do($"type {user.Number("entry \"Hit\"")} Attack");
            Switch(user, "Attack", "on");
            user.Do($"type {user.Number("entry \"Expld\"")} Boom");
            // Choosing "Add to Pass" shows a switch as on and disabled, and the quantity picker's
            // index 2 selects three dice.
            user.Do($"set {user.Number("picker do = 0 [0: Roll Additional, 1: Add to Pass]")} 1");
            Assert.True(user.Shows("switch on (disabled)"));
            user.Do($"set {user.Number("picker quantity dice = 0 [0: 1, 1: 2, 2: 3, 3: 4, 4: 5, 5: 6]")} 2");
            user.Back();
            user.Back();

            RollToFilter(user);
            Assert.Contains("Filter Round Attack", user.Lines);
            // The filter page uses the renamed round, and its switch sets the mode to Discard.
            Assert.Contains("Mode: Discard", user.Lines);
            var counts = user.DiceCounts();
            var face = System.Array.IndexOf(counts, counts.Max()) + 1;
            user.Tap($"dice D6_{PhoneUser.Faces[face - 1]}");
            user.Tap("button Boom");
            // Each die showing the chosen face adds three to the next total, so two such dice give
            // "9 + 6".
            Assert.Contains($"The new filter is 9 + {3 * counts[face - 1]}", user.Lines);
            user.Tap("button M+");
            // With Hold D1 off, M+ moves every one up, leaving the first bucket empty.
            Assert.Equal("0", user.DiceCounts()[0].ToString());
            user.Tap("button 6+");
            user.TapStarting("button ROLL TO Wound");
            // With the maximum now two, the second round already disables END.
            Assert.False(user.Enabled("button END"));

            user.Back();
            Assert.Contains("Total Dice (1-999)", user.Lines);
            user.Back();
            user.Tap("toolbar Options");
            user.Tap("button Advanced Options");
            // With Auto Switch off, the next filter round opens in Keep mode.
            Switch(user, "Enable Auto Switch", "off");
            user.Back();
            user.Back();
            RollToFilter(user);
            Assert.Contains("Mode: Keep", user.Lines);
        }

        [Fact]
        public void ResetRestoresTheDefaultsButKeepsTheUpgrade()
        {
            var user = new PhoneUser();
            user.App.UpgradePurchased = true;
            user.App.R1Title = "Attack";
            user.Tap("toolbar Options");
            // The page object is kept so the test can check that reset builds a new Options page.
            var menu = user.Phone.ShownPage;
            user.Tap("button Reset All Settings");
            user.Answer(true);
            Assert.Equal("MainPage", user.PageName);
            // The upgrade flag survives the reset while the round title returns to "Hit", and the
            // upgraded menu still offers UI Customisation.
            Assert.True(user.App.UpgradePurchased);
            Assert.Equal("Hit", user.App.R1Title);
            user.Tap("toolbar Options");
            Assert.NotSame(menu, user.Phone.ShownPage);
            Assert.True(user.Shows("button UI Customisation"));
        }

        [Fact]
        public void UnpaidUpgradeFailsAndRestoreFindsNothing()
        {
            // No product is for sale, so the purchase alert reports failure and Restore Purchases
            // finds nothing.
            var user = new PhoneUser();
            user.Tap("toolbar Options");
            user.Tap("button Upgrade Xd6");
            user.Answer(true);
            Assert.Equal("Purchase failed", user.Lines[1]);
            user.Answer(true);
            user.Tap("toolbar Options");
            Assert.False(user.Shows("button UI Customisation"));
            Assert.False(user.App.UpgradePurchased);

            user.Tap("button Restore Purchases");
            user.Answer(true);
            Assert.Equal("No purchase found", user.Lines[1]);
            user.Answer(true);
            Assert.False(user.App.UpgradePurchased);
        }

        [Fact]
        public void PaidUpgradeUnlocksTheColours()
        {
            var user = new PhoneUser();
            // Putting the product id up for sale lets the purchase complete.
            CrossInAppBilling.Current.ForSale.Add("xd6extra");
            user.Tap("toolbar Options");
            user.Tap("button Upgrade Xd6");
            user.Answer(true);
            Assert.Equal("Purchase complete", user.Lines[1]);
            user.Answer(true);
            user.Tap("toolbar Options");
            Assert.False(user.Shows("button Upgrade Xd6"));
            user.Tap("button UI Customisation");
            user.Tap("button Background");
            Assert.Equal("ColourPicker", user.PageName);

            // Reads the quoted text of the first entry on the screen, which holds the picked
            // colour.
            string Hex() => Regex.Match(user.Screen, "entry \"(.*)\"").Groups[1].Value;
            user.Tap("button ", 3);
            Assert.Matches("^#[0-9A-F]{6}$", Hex());
            var grid = Hex();
            user.Tap("button ", 25);
            Assert.Matches("^#[0-9A-F]{6}$", Hex());
            Assert.NotEqual(grid, Hex());

            // A three-character value is rejected with an alert; the six-digit one is saved to
            // Properties and to the page's binding context by Apply.
            user.Do($"type {user.Number($"entry \"{Hex()}\"")} #12");
            user.Tap("button Set HEX");
            Assert.StartsWith("ALERT Invalid Entry", user.Screen);
            user.Answer(true);
            user.Do($"type {user.Number("entry \"#12\"")} #123456");
            user.Tap("button Set HEX");
            user.Tap("button Apply");
            Assert.Equal("UIOptionsPage", user.PageName);
            Assert.Equal("#123456", user.App.Properties["MainBackgroundColour"]);
            Assert.Equal("#123456", ((App)user.Phone.ShownPage.BindingContext).MainBackgroundColour);

            user.Tap("button Apply and Exit");
            Assert.Equal("MainPage", user.PageName);
            user.Tap("image button SimpleButton");
            // The upgraded app shows no banner on the simple page.
            Assert.DoesNotContain("ad banner", user.Lines);
        }

        [Fact]
        public void AWatchedAdRemovesTheAdsForAnHour()
        {
            var user = new PhoneUser();
            Assert.False(user.Shows("button Remove All Ads"));
            var ads = (MTAdmobImplementation)CrossMTAdmob.Current;
            // Sets the reward time to one minute ago in invariant culture, so the app treats the
            // reward as expired.
            void Expire() => user.App.Rewarded = System.DateTime.Now.AddMinutes(-1).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The reward is claimed twice, each time after expiring the last one and visiting
            // Options, which brings the Remove All Ads button back on return.
            for (int reward = 0; reward < 2; reward++)
            {
                Expire();
                ads.PutRewardedInPlace(1);
                user.Tap("toolbar Options");
                user.Back();
                user.Tap("button Remove All Ads");
                Assert.StartsWith("ALERT Temp Remove Ads", user.Screen);
                user.Answer(true);
                Assert.StartsWith("ALERT Success!", user.Screen);
                user.Answer(true);
                Assert.Equal("MainPage", user.PageName);
            }
            // After a claim the reward is live: the RPG page has no banner and the button stays
            // hidden.
            Assert.False(user.App.RewardExpired);
            user.Tap("image button RpgButton");
            Assert.DoesNotContain("ad banner", user.Lines);
            user.Back();
            user.Tap("toolbar Options");
            user.Back();
            Assert.False(user.Shows("button Remove All Ads"));

            Expire();
            ads.PutRewardedInPlace(1);
            user.Tap("toolbar Options");
            user.Back();
            // Calling ShowRewarded before tapping makes the claim fail, and the banner shows
            // again.
            ads.ShowRewarded();
            user.Tap("button Remove All Ads");
            user.Answer(true);
            Assert.StartsWith("ALERT Failed", user.Screen);
            user.Answer(true);
            Assert.Equal("MainPage", user.PageName);
            user.Tap("image button RpgButton");
            Assert.Contains("ad banner", user.Lines);
        }
    }
}
