using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game6Tests
    {
        /// <summary>The rhino, bought on the herbivores' screen: a round that dodges up, back down,
        /// down again for the coin and back up, ending on an obstacle in the middle lane; a replay
        /// without a touch ends sooner on one in the middle lane too (no record), then the way out.</summary>
        [Fact]
        public void ARoundEndsOnAnObstacleInTheRhinosLaneWithTheDistanceAndTheCoinTaken()
        {
            Play run = Play.Run(Play.ToGame(6) + "wait 8.8\ntap 339 900\nwait 1.1\ntap 339 200\nwait 2.4\ntap 339 200\nwait 5.6\n"
                + "tap 339 900\nwait 10\ntap Panel_Replay\nwait 15\ntap Panel_Exit\nwait 8\n");
            Assert.Equal("", run.Errors);
            Assert.Contains("t=22.67 screen=03_Choose_Animal coins=11", run.Status);
            Assert.Equal(new[] { "text Panel_Value: 21", "text Panel_Value: 6" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 1", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            int coin = run.IndexOf("prefs str_money = 12");
            Assert.True(coin > 0 && coin < run.IndexOf("text Panel_Coins: 1"));
            Assert.Equal(new[] { "prefs record_6 = 21" }, run.Lines.Where(l => l.StartsWith("prefs record_6")));
            Assert.Equal("21", run.Prefs()["record_6"]);
            Assert.Equal("12", run.Prefs()["str_money"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=12", run.Status.Last());
        }
    }
}
