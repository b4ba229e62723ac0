using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game4Tests
    {
        /// <summary>The elephant from the map: five fruits cut (the fifth brings a coin), then fruits
        /// hit it and the third hit ends the round; a replay with no cut keeps the record; then the way out.</summary>
        [Fact]
        public void CutFruitCountsAndPaysACoinAndTheThirdHitEndsTheRound()
        {
            // The fruits the monkeys throw with seed 1, each tapped soon after it leaves a monkey's hand.
            Play run = Play.Run(Play.ToGame(4) + "wait 4.88\ntap Fruit_4\nwait 2.95\ntap Fruit_2\nwait 2.93\ntap Fruit_2\n"
                + "wait 2.90\ntap Fruit_6\nwait 2.88\ntap Fruit_3\nwait 12\n"
                + "tap Panel_Replay\nwait 25\ntap Panel_Exit\nwait 5\n");
            Assert.Equal("", run.Errors);
            Assert.DoesNotContain(run.Lines, l => l.StartsWith("error:"));
            Assert.Equal(new[] { "text Panel_Value: 5", "text Panel_Value: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 1", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "prefs record_4 = 5" }, run.Lines.Where(l => l.StartsWith("prefs record_4")));
            Assert.Equal("5", run.Prefs()["record_4"]);
            // The coin flies to the shop while the round goes on: one more than on entering the game.
            int before = int.Parse(run.Status[9].Substring(run.Status[9].LastIndexOf('=') + 1));
            Assert.Equal((before + 1).ToString(), run.Prefs()["str_money"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=" + (before + 1), run.Status.Last());
        }
    }
}
