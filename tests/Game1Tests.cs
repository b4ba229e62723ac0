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
    }
}
