using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game1Tests
    {
        /// <summary>The cheetah from the map: a round that ends on the first (top) branch, a replay
        /// dodging it for a longer run (a higher record), a third round that is shorter (no record),
        /// then the way out.</summary>
        [Fact]
        public void RoundsEndOnABranchWithTheDistanceAndTheBestIsKeptAsRecord()
        {
            Play run = Play.Run(Play.ToGame(1) + "wait 12\n"
                + "tap Panel_Replay\nwait 4.5\ntap 960 300\nwait 14\n"
                + "tap Panel_Replay\nwait 12\ntap Panel_Exit\nwait 8\n");
            Assert.Equal("", run.Errors);
            string[] values = run.Lines.Where(l => l.StartsWith("text Panel_Value: ")).ToArray();
            int longer = int.Parse(values[1].Substring(18));
            Assert.Equal(new[] { "text Panel_Value: 4", "text Panel_Value: " + longer, "text Panel_Value: 4" }, values);
            Assert.True(longer > 4);
            Assert.Contains("text Panel_Coins: 0", run.Lines);
            Assert.Equal(new[] { "prefs record_1 = 4", "prefs record_1 = " + longer }, run.Lines.Where(l => l.StartsWith("prefs record_1")));
            Assert.Equal(longer.ToString(), run.Prefs()["record_1"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=" + run.Prefs()["str_money"], run.Status.Last());
        }

        /// <summary>The cheetah takes a coin, slides off its lane and back while the coin still
        /// passes: the coin pays once.</summary>
        [Fact]
        public void ACoinTakenPaysOnceWhenTheCheetahSlidesBackOverIt()
        {
            Play run = Play.Run(Play.ToGame(1) + "wait 6.8\ntap 960 300\nwait 3.5\ntap 960 300\nwait 1.67\ntap 960 300\n"
                + "wait 1.47\ntap 960 300\nwait 0.8\ntap 960 300\nwait 0.22\ntap 960 300\nwait 0.23\ntap 960 300\nwait 12\n");
            Assert.Equal("", run.Errors);
            Assert.Contains("text Panel_Coins: 1", run.Lines);
            Assert.DoesNotContain("text Panel_Coins: 2", run.Lines);
            Assert.EndsWith("screen=Game_1 coins=52", run.Status.Last());
        }

        /// <summary>A replay played as the first round (one slide to the lower lane) meets the lower
        /// branch as far on: its obstacles start as far apart as the first round's.</summary>
        [Fact]
        public void AReplayStartsWithTheObstaclesAsFarApartAsTheFirstRound()
        {
            Play run = Play.Run(Play.ToGame(1) + "wait 6.8\ntap 960 300\nwait 12\n"
                + "tap Panel_Replay\nwait 4.5\ntap 960 300\nwait 12\ntap Panel_Exit\nwait 8\n");
            Assert.Equal("", run.Errors);
            Assert.DoesNotContain(run.Lines, l => l.StartsWith("error:"));
            Assert.Equal(new[] { "text Panel_Value: 7" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.EndsWith("screen=03_Choose_Animal coins=" + run.Prefs()["str_money"], run.Status.Last());
        }
    }
}
