using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game9Tests
    {
        /// <summary>Frames between the taps that keep the dolphin in the gaps for about 19 s with seed
        /// 1, past the fourth coin spawned (the pool holds three).</summary>
        static readonly int[] Swims =
        {
            8, 8, 8, 59, 30, 8, 8, 8, 8, 8, 36, 8, 8, 8, 59, 8, 8, 50, 8, 8, 8, 8, 80, 8, 8, 8, 8, 8, 38,
            19, 18, 14, 8, 8, 8, 12, 113, 8, 8, 8, 8, 8, 8, 8, 8, 8, 87, 8, 8, 8, 8, 8, 43, 8, 30, 8, 8,
        };

        /// <summary>The dolphin on the waterfowl section (given free with seed 1): a long round of taps
        /// that takes three coins (the second, swum through twice, pays once; the third is the first
        /// come back to its pool), then sinks onto a chain; the distance is the record. A replay
        /// without taps ends on the first chain (no record), then the way out.</summary>
        [Fact]
        public void ARoundEndsOnAChainWithTheDistanceAndCoinsKeepComing()
        {
            string swims = string.Concat(Swims.Select(f => "wait " + (f / 60f).ToString("0.####", CultureInfo.InvariantCulture) + "\ntap 960 540\n"));
            Play run = Play.Run(Play.ToGame(9) + "wait 4\ntap Finger_Touch\n" + swims + "wait 8\n"
                + "tap Panel_Replay\nwait 5\ntap Finger_Touch\nwait 8\ntap Panel_Exit\nwait 5\n");
            Assert.Equal("", run.Errors);
            Assert.Equal(new[] { "text Panel_Coins: 3", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "text Panel_Value: 22", "text Panel_Value: 1" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "prefs str_money = 102", "prefs str_money = 103", "prefs str_money = 104" },
                run.Lines.Where(l => l.StartsWith("prefs str_money")).TakeLast(3));
            Assert.Equal(new[] { "prefs record_9 = 22" }, run.Lines.Where(l => l.StartsWith("prefs record_9")));
            Assert.Equal("22", run.Prefs()["record_9"]);
            Assert.Equal("104", run.Prefs()["str_money"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=104", run.Status.Last());
        }
    }
}
