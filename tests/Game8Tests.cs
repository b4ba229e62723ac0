using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game8Tests
    {
        /// <summary>The penguin from the map: a round that jumps a gap, double-jumps onto a high
        /// platform through a coin and falls into the next gap; a replay without a touch falls off
        /// the first platform (a shorter run, no record), then the way out.</summary>
        [Fact]
        public void RoundsEndOnAFallWithTheDistanceAndTheCoinsTaken()
        {
            Play run = Play.Run(Play.ToGame(8) + "wait 6.9\ntap 960 300\nwait 1.15\ntap 960 300\ntap 960 300\nwait 8\n"
                + "tap Panel_Replay\nwait 13\ntap Panel_Exit\nwait 8\n");
            Assert.Equal("", run.Errors);
            Assert.Equal(2, run.Lines.Count(l => l == "text G8_Count: 3"));
            Assert.Equal(new[] { "text Panel_Value: 4", "text Panel_Value: 1" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 1", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            // The coin flies to the shop and pays one: 51 after the purchase, 52 after the round.
            Assert.True(run.IndexOf("prefs str_money = 52", run.IndexOf("text G8_Count: 1")) > 0);
            Assert.Equal(new[] { "prefs record_8 = 4" }, run.Lines.Where(l => l.StartsWith("prefs record_8")));
            Assert.Equal("4", run.Prefs()["record_8"]);
            Assert.Equal("52", run.Prefs()["str_money"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=52", run.Status.Last());
        }
    }
}
