using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game11Tests
    {
        /// <summary>The snake from the map: a round turned by touches through the four sweets of
        /// level 0, through the opened gate onto a coin, then into a stone on level 1; a replay that
        /// turns three times at once into its own body (a lower value, no record); the way out by
        /// the panel, then Back during a round after the needs are refilled.</summary>
        [Fact]
        public void RoundsEndOnAStoneOrTheSnakesOwnBodyWithTheSweetsEatenAndTheBestIsKeptAsRecord()
        {
            Play run = Play.Run(Play.ToGame(11) + "wait 6\ntap Finger_Touch\nwait 13.553\ntap 100 540\nwait 7.967\ntap 622 20\n"
                + "wait 22.367\ntap 1820 540\nwait 5.967\ntap 875 1070\nwait 6.367\ntap 1820 540\nwait 1.967\ntap 960 1070\nwait 28.42\ntap 100 540\nwait 30\n"
                + "tap Panel_Replay\nwait 5\ntap Finger_Touch\nwait 1\ntap 100 540\nwait 0.5\ntap 940 20\nwait 0.5\ntap 1820 540\nwait 5\n"
                + "tap Panel_Exit\nwait 8\ntap Food_11\nwait 5\ntap Clean_11\nwait 5\ntap Repair_11\nwait 5\ntap Play_11\nwait 6\ntap Back\nwait 3\n");
            Assert.Equal("", run.Errors);
            Assert.DoesNotContain(run.Lines, l => l.StartsWith("error:"));
            Assert.Equal(new[] { "text Panel_Value: 4", "text Panel_Value: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 1", "text Panel_Coins: 0" }, run.Lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            Assert.Equal(new[] { "prefs record_11 = 4" }, run.Lines.Where(l => l.StartsWith("prefs record_11")));
            Assert.Equal("4", run.Prefs()["record_11"]);
            // The coin beyond the gate flies to the shop and pays during the round.
            int paid = run.IndexOf("prefs str_money = 32");
            Assert.True(paid > Array.FindIndex(run.Lines, l => l.EndsWith("screen=Game_11 coins=31")) && paid < run.IndexOf("text Panel_Value: 4"));
            Assert.Contains("screen=03_Choose_Animal", run.Status[run.Status.Length - 11]);
            Assert.Contains("screen=Game_11", run.Status[run.Status.Length - 2]);
            Assert.EndsWith("screen=03_Choose_Animal coins=" + run.Prefs()["str_money"], run.Status.Last());
        }
    }
}
