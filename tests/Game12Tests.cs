using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game12Tests
    {
        /// <summary>The crocodile from the map: after the 3-2-1, a round dodging left then back to the
        /// middle, over three coins, to an obstacle in its lane (the record); a replay with no
        /// touch runs into one sooner (no record), then the way out by the panel, then Back during
        /// a round.</summary>
        [Fact]
        public void RoundsEndOnAnObstacleWithTheRoadCoveredAndTheBestIsKeptAsRecord()
        {
            Play run = Play.Run(Play.ToGame(12) + "wait 11.63\ntap 620 540\nwait 2.21\ntap 1300 540\nwait 14\n"
                + "tap Panel_Replay\nwait 22\ntap Panel_Exit\nwait 8\ntap Play_12\nwait 5\ntap Back\nwait 3\n");
            Assert.Equal("", run.Errors);
            Assert.Equal(new[] { "text G12_Countdown: 3", "text G12_Countdown: 2", "text G12_Countdown: 1" }, run.Lines.Where(l => l.StartsWith("text G12_Countdown: ")).Take(3));
            Assert.Equal(new[] { "text Panel_Value: 32", "text Panel_Value: 14" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 3", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "prefs record_12 = 32" }, run.Lines.Where(l => l.StartsWith("prefs record_12")));
            // Each coin taken flies to the shop and pays, before the panel.
            Assert.Equal(new[] { "prefs str_money = 12", "prefs str_money = 13", "prefs str_money = 14" }, run.Lines.Where(l => l.StartsWith("prefs str_money")).TakeLast(3));
            Assert.True(run.IndexOf("prefs str_money = 14") < run.IndexOf("text Panel_Value: 32"));
            Assert.Contains("screen=03_Choose_Animal", run.Status[run.Status.Length - 4]);
            Assert.Contains("screen=Game_12", run.Status[run.Status.Length - 2]);
            Assert.EndsWith("screen=03_Choose_Animal coins=14", run.Status.Last());
        }
    }
}
