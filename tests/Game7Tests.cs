using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game7Tests
    {
        /// <summary>The frog from the map: a round up the leaves that takes two coins and ends when
        /// the river carries the frog down, a replay that ends at once on a jump into the water (no
        /// record), then the way out.</summary>
        [Fact]
        public void RoundsEndOnSinkingWithTheCoinsAndTheHeightAndTheBestIsKeptAsRecord()
        {
            string left = "tap 400 540\nwait 0.5\n", middle = "tap 960 540\nwait 0.5\n", right = "tap 1500 540\nwait 0.5\n";
            Play run = Play.Run(Play.ToGame(7) + "wait 4\n"
                + left + middle + right + right + middle + left + "wait 6\n"
                + "tap Panel_Replay\nwait 4.5\n" + middle + "wait 5.5\n"
                + "tap Panel_Exit\nwait 8\n");
            Assert.Equal("", run.Errors);
            Assert.Equal(new[] { "text Panel_Value: 2", "text Panel_Value: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 2", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "prefs str_money = 52", "prefs str_money = 53" }, run.Lines.SkipWhile(l => !l.EndsWith("screen=Game_7 coins=51")).Where(l => l.StartsWith("prefs str_money")));
            Assert.Equal(new[] { "prefs record_7 = 2" }, run.Lines.Where(l => l.StartsWith("prefs record_7")));
            Assert.Equal("2", run.Prefs()["record_7"]);
            Assert.Equal("53", run.Prefs()["str_money"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=53", run.Status.Last());
        }
    }
}
