/*
 * Drives the animal screen through scripted Play runs and checks screen changes, purchases,
 * falling needs and saved state from the run's status lines, printed prefs lines and saved prefs.
 * The helpers below find which animal a fresh start saves as owned, the section that holds it, and
 * the taps that reach that section. Every test builds on that same free animal.
 */
using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    /// <summary>The animal screen, reached from the map. A fresh start gives one animal free; the
    /// tests take its section and buy a second animal there.</summary>
    public class AnimalTests
    {
        // Game numbers by section (Section_1 reptiles .. Section_4 predators), cheapest first.
        static readonly int[][] Sections = { null, new[] { 7, 11, 12 }, new[] { 8, 9, 10 }, new[] { 4, 5, 6 }, new[] { 1, 2, 3 } };
        /// <summary>
        /// A short run prints the saved prefs, and the first animal key saved as "y999999" names
        /// the free animal. For example, "prefs animal_8 = y999999" splits to "animal_8", and
        /// Substring(7) gives "8". Adding 1 turns that zero-based key into game number 9.
        /// </summary>
        static readonly Lazy<int> s_free = new Lazy<int>(() => 1 + int.Parse(Play.Run("wait 0.1\n").Lines.First(l => l.StartsWith("prefs animal_") && l.EndsWith(" = y999999")).Split(' ')[1].Substring(7)));

        static int Free { get { return s_free.Value; } }
        /// <summary>
        /// Entry 0 of Sections is null and skipped, so a match gives 1 to 4, the N of Section_N. A
        /// number in no section gives -1.
        /// </summary>
        static int Section { get { return Array.FindIndex(Sections, s => s != null && s.Contains(Free)); } }
        /// <summary>The other two animals of the free one's section, cheaper first.</summary>
        static int[] Others { get { return Sections[Section].Where(n => n != Free).ToArray(); } }
        static string Reach { get { return "wait 4\ntap Play\nwait 6\ntap Section_" + Section + "\nwait 4\n"; } }

        /// <summary>
        /// Only an object the script tapped can be judged: the run prints this error only when a
        /// tap finds no such object.
        /// </summary>
        static bool Shown(Play run, string name) { return !run.Lines.Contains("error: no active object named " + name + " on the screen"); }
        /// <summary>
        /// Takes the digits after the last '=', so "…coins=101" gives 101.
        /// </summary>
        static int Coins(string status) { return int.Parse(status.Substring(status.LastIndexOf('=') + 1)); }
        /// <summary>A saved need (1 food, 2 cleaning, 3 repair) of the animal with that game number.</summary>
        static int Need(Play run, int n, int need) { return int.Parse(run.Prefs()["animal_" + (n - 1)].Substring(2 * need - 1, 2)); }
        /// <summary>
        /// Status lines start with "t=", for example "t=22.67 screen=…", so this cuts out "22.67".
        /// The invariant culture keeps the dot parsing on any machine.
        /// </summary>
        static float Time(string status) { return float.Parse(status.Substring(2, status.IndexOf(' ') - 2), System.Globalization.CultureInfo.InvariantCulture); }

        [Fact]
        public void ASectionShowsItsThreeAnimalsAndItsGuestsAndBackReturnsToTheMap()
        {
            // The bus's first visitor walks the reptiles' path.
            Play run = Play.Run("wait 4\ntap Play\nwait 6\ntap Section_1\nwait 3\n"
                + "tap Guest_1\ntap Guest_2\ntap Guest_3\ntap Guest_4\ntap Guest_5\ntap Guest_6\n"
                + "tap Frog_Body\ntap Snake_Body\ntap Crocodile_Body\ntap Elephant_Body\ntap Back\nwait 3\n");
            Assert.Equal("", run.Errors);
            Assert.Contains("screen=03_Choose_Animal", run.Status[4]);
            // This passes when at least one of the six guests was tapped without an error.
            Assert.Contains(new[] { 1, 2, 3, 4, 5, 6 }, g => Shown(run, "Guest_" + g));
            Assert.True(Shown(run, "Frog_Body") && Shown(run, "Snake_Body") && Shown(run, "Crocodile_Body"));
            Assert.False(Shown(run, "Elephant_Body"));
            Assert.Contains("screen=02_Choose_Section", run.Status.Last());
        }

        [Fact]
        public void BuyOpensThePopupAndPayingMakesTheAnimalOwnedOnlyWithEnoughCoins()
        {
            int buy = Others[0], dear = Others[1];
            // The script first taps Food on an animal not yet owned, then opens and closes the
            // popup for the dearer animal, then buys the cheaper one. Later it tries the dearer
            // one with too few coins, and finally plays the bought animal.
            Play run = Play.Run(Reach + "tap Food_" + buy + "\n"
                + "tap Buy_" + dear + "\nwait 1.5\ntap Popup_Close\nwait 1.5\n"
                + "tap Buy_" + buy + "\nwait 1.5\ntap Popup_Buy\nwait 7\n"
                + "tap Buy_" + dear + "\nwait 1.5\ntap Popup_Buy\ntap Buy_" + buy + "\ntap Play_" + buy + "\nwait 3\n");
            Assert.Equal("", run.Errors);
            string[] status = run.Status;
            int coins = Coins(status[4]);
            Assert.False(Shown(run, "Food_" + buy));
            Assert.Equal(coins, Coins(status[8]));
            int price = coins - Coins(status[12]);
            Assert.True(price > 0 && price <= 100);
            Assert.Contains("prefs str_money = " + (coins - price), run.Lines);
            Assert.Contains("prefs animal_" + (buy - 1) + " = y999999", run.Lines);
            // Too few coins for the dearer one: its Buy opens no popup.
            Assert.False(Shown(run, "Popup_Buy"));
            // Once the animal is owned, its Buy button is gone, so tapping it errors.
            Assert.False(Shown(run, "Buy_" + buy));
            Assert.Equal(coins - price, Coins(status.Last()));
            Assert.Contains("screen=Game_" + buy, status.Last());
        }

        [Fact]
        public void NeedsFallOneASecondUnder33PlayIsRefusedAndARefillCostsOneCoin()
        {
            // Reaching the section takes 14 s, and with the 56 s wait the needs have fallen from
            // 99 to about 29, below 33. So the Play tap is refused, and only Food is refilled.
            Play run = Play.Run(Reach + "wait 56\ntap Play_" + Free + "\nwait 2\ntap Food_" + Free + "\nwait 4\n");
            Assert.Equal("", run.Errors);
            string[] status = run.Status;
            Assert.Contains("screen=03_Choose_Animal", status[7]);
            Assert.Equal(Coins(status[7]) - 1, Coins(status.Last()));
            Assert.InRange(Need(run, Free, 1), 93, 99);
            float end = Time(status.Last());
            // Cleaning and repair were never refilled, so each should be 99 minus the final time,
            // within 1.
            Assert.InRange(Need(run, Free, 2), 99 - end - 1, 99 - end + 1);
            Assert.InRange(Need(run, Free, 3), 99 - end - 1, 99 - end + 1);
        }

        [Fact]
        public void OwnedAnimalsTheirNeedsAndTheMoneyComeBackAfterARestart()
        {
            int buy = Others[0];
            Play first = Play.Run(Reach + "tap Buy_" + buy + "\nwait 1.5\ntap Popup_Buy\nwait 10\n");
            Assert.Equal("", first.Errors);
            int food = Need(first, buy, 1);
            Assert.InRange(food, 85, 95);

            // The second run loads the first run's prefs file. Both animals are already owned, so
            // neither Buy tap finds its button.
            Play again = Play.Run(Reach + "tap Buy_" + Free + "\ntap Buy_" + buy + "\n", first.PrefsFile);
            Assert.Equal("", again.Errors);
            Assert.Equal(Coins(first.Status.Last()), Coins(again.Status[0]));
            Assert.False(Shown(again, "Buy_" + Free));
            Assert.False(Shown(again, "Buy_" + buy));
            float end = Time(again.Status.Last());
            // Food goes on falling from the value saved in the first run, over the second run's
            // time.
            Assert.InRange(Need(again, buy, 1), food - end - 1, food - end + 1);
        }
    }
}
