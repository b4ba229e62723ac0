using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game2Tests
    {
        /// <summary>The bear from the map: five small bees tapped down and a big one tapped once
        /// (the sixth tap brings a coin that pays itself), then three stings end the round with 5
        /// as record; a replay without taps ends at 0 (no record), then the way out.</summary>
        [Fact]
        public void BeesTappedDownAreTheValueAndEverySixthTapPaysACoin()
        {
            Play run = Play.Run(Play.ToGame(2)
                + "wait 6\ntap Bee_1\nwait 3\ntap Bee_2\nwait 4\ntap Bee_1\nwait 4\ntap Bee_1\nwait 4\ntap Bee_1\nwait 4\ntap BigBee_1\nwait 21\n"
                + "tap Panel_Replay\nwait 30\ntap Panel_Exit\nwait 8\n");
            Assert.Equal("", run.Errors);
            Assert.DoesNotContain(run.Lines, l => l.StartsWith("error: "));
            Assert.Equal(new[] { "text Panel_Value: 5", "text Panel_Value: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 1", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.InRange(run.IndexOf("prefs str_money = 32"), 0, run.IndexOf("text Panel_Coins: 1"));
            Assert.Equal(new[] { "prefs record_2 = 5" }, run.Lines.Where(l => l.StartsWith("prefs record_2")));
            Assert.Equal("5", run.Prefs()["record_2"]);
            Assert.Equal("32", run.Prefs()["str_money"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=32", run.Status.Last());
        }
    }
}
