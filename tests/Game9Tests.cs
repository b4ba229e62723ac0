using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game9Tests
    {
        /// <summary>Frames between the taps that keep the dolphin in the gaps for about 22 s with seed
        /// 1, past the fourth coin (the pool holds three).</summary>
        static readonly int[] Swims =
        {
            28, 8, 12, 16, 15, 7, 31, 19, 19, 18, 23, 15, 17, 19, 18, 19, 7, 7, 40, 19, 18, 8, 14, 35, 17, 19,
            53, 7, 7, 13, 15, 11, 7, 30, 25, 18, 19, 18, 19, 18, 18, 8, 7, 27, 33, 17, 27, 13, 16, 18, 14, 7,
            34, 18, 19, 30, 11, 16, 16, 12, 8, 38, 16,
        };

        /// <summary>The dolphin, bought on the waterfowl section: a long round of taps that takes four
        /// coins, so coins that swam past come back to their pool, then sinks onto a chain; the
        /// distance is the record. A replay without taps ends on the first chain (no record), then
        /// the way out.</summary>
        [Fact]
        public void ARoundEndsOnAChainWithTheDistanceAndCoinsKeepComing()
        {
            string swims = string.Concat(Swims.Select(f => "wait " + (f / 60f).ToString("0.####", CultureInfo.InvariantCulture) + "\ntap 960 540\n"));
            Play run = Play.Run(Play.ToGame(9) + "wait 4\ntap Finger_Touch\n" + swims + "wait 8\n"
                + "tap Panel_Replay\nwait 5\ntap Finger_Touch\nwait 8\ntap Panel_Exit\nwait 5\n");
            Assert.Equal("", run.Errors);
            Assert.Equal(new[] { "text Panel_Coins: 4", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "text Panel_Value: 25", "text Panel_Value: 1" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "prefs str_money = 32", "prefs str_money = 33", "prefs str_money = 34", "prefs str_money = 35" },
                run.Lines.Where(l => l.StartsWith("prefs str_money")).TakeLast(4));
            Assert.Equal(new[] { "prefs record_9 = 25" }, run.Lines.Where(l => l.StartsWith("prefs record_9")));
            Assert.Equal("25", run.Prefs()["record_9"]);
            Assert.Equal("35", run.Prefs()["str_money"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=35", run.Status.Last());
        }
    }
}
