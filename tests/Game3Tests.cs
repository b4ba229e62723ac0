using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game3Tests
    {
        /// <summary>The lion from the map: a round that takes the coin between two rows and is
        /// caught by the guard beside it, a replay that climbs straight up the middle, higher, and
        /// is caught by a guard as it turns aside (a higher record), then the way out.</summary>
        [Fact]
        public void RoundsEndOnAGuardWithTheHeightAndTheCoinsTaken()
        {
            Play run = Play.Run(Play.ToGame(3) + "wait 5\n"
                + "tap Bush_1\nwait 1.5\ntap Bush_2\nwait 2.5\ntap Bush_4\nwait 1\ntap Bush_6\nwait 5\ntap Bush_5\nwait 8\n"
                + "tap Panel_Replay\nwait 4.5\n"
                + "tap Bush_1\nwait 1.5\ntap Bush_2\nwait 1.25\ntap Bush_4\nwait 1.25\ntap Bush_7\nwait 1.25\ntap Bush_2\nwait 1.25\ntap Bush_8\nwait 8\n"
                + "tap Panel_Exit\nwait 8\n");
            Assert.Equal("", run.Errors);
            Assert.Equal(new[] { "text Panel_Value: 1", "text Panel_Value: 3" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 1", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "prefs record_3 = 1", "prefs record_3 = 3" }, run.Lines.Where(l => l.StartsWith("prefs record_3")));
            Assert.Equal("3", run.Prefs()["record_3"]);
            // 11 coins are left after buying the lion; the coin taken in the first round adds one.
            Assert.Equal("12", run.Prefs()["str_money"]);
            Assert.True(run.IndexOf("prefs str_money = 12") < run.IndexOf("text Panel_Value: 1"));
            Assert.EndsWith("screen=03_Choose_Animal coins=12", run.Status.Last());
        }
    }
}
