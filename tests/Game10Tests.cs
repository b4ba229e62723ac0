using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game10Tests
    {
        /// <summary>The turtle from the map: a round that swims into the first fish in the middle
        /// lane, a replay weaving between the rows past a coin until the taps stop and it drifts
        /// under (a higher record), the way out by the panel, then Back during a round.</summary>
        [Fact]
        public void RoundsEndOnAFishOrDriftingWithTheRiverDistanceAndTheBestIsKeptAsRecord()
        {
            const string left = "tap 700 540\nwait 0.9\n", middle = "tap 960 540\nwait 0.9\n";
            Play run = Play.Run(Play.ToGame(10) + "wait 3\ntap 960 540\nwait 0.5\n" + middle + middle + "wait 4\n"
                + "tap Panel_Replay\nwait 4\ntap 960 540\nwait 0.5\n" + left + left + middle + middle + left + left + middle + middle + left + left + "wait 6\n"
                + "tap Panel_Exit\nwait 8\ntap Play_10\nwait 4\ntap Back\nwait 3\n");
            Assert.Equal("", run.Errors);
            Assert.Equal(new[] { "text Panel_Value: 0", "text Panel_Value: 5" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 0", "text Panel_Coins: 1" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "prefs record_10 = 0", "prefs record_10 = 5" }, run.Lines.Where(l => l.StartsWith("prefs record_10")));
            // The coin taken flies to the shop and pays.
            int paid = run.IndexOf("prefs str_money = 12");
            Assert.True(paid > run.IndexOf("text Panel_Value: 0") && paid < run.IndexOf("text Panel_Value: 5"));
            Assert.Contains("screen=03_Choose_Animal", run.Status[run.Status.Length - 4]);
            Assert.Contains("screen=Game_10", run.Status[run.Status.Length - 2]);
            Assert.EndsWith("screen=03_Choose_Animal coins=12", run.Status.Last());
        }
    }
}
