using System;
using System.Linq;
using Xunit;

namespace Zoo.Tests
{
    public class Game5Tests
    {
        /// <summary>Five monkeys caught as each peeks out: all the icons lit, the next level.</summary>
        const string FirstLevel = "wait 7.88\ntap Monkey_1\nwait 6.79\ntap Monkey_1\nwait 6.77\ntap Monkey_1\n"
            + "wait 6.17\ntap Monkey_1\nwait 6.52\ntap Monkey_1\n";

        /// <summary>The monkeys from the map: a round of seven catches (the fifth lights the last icon
        /// and pays a coin, and the next level begins) that ends on the time, a replay with two
        /// catches (no record), then the way out.</summary>
        [Fact]
        public void RoundsEndOnTheTimeWithTheMonkeysCaughtAndTheBestIsKeptAsRecord()
        {
            Play run = Play.Run(Play.ToGame(5) + FirstLevel + "wait 8.73\ntap Monkey_1\nwait 6.13\ntap Monkey_1\nwait 56\n"
                + "tap Panel_Replay\nwait 7.28\ntap Monkey_1\nwait 6.99\ntap Monkey_1\nwait 56\ntap Panel_Exit\nwait 5\n");
            Assert.Equal("", run.Errors);
            Assert.DoesNotContain(run.Lines, l => l.StartsWith("error:"));
            string[] lines = run.Lines;
            Assert.Equal(3, lines.Count(l => l == "text G5_Timer: 01:00"));
            Assert.Contains("text G5_Timer: 00:59", lines);
            Assert.DoesNotContain("text G5_Timer: 00:60", lines);
            Assert.Equal(new[] { "text Panel_Value: 7", "text Panel_Value: 2" }, lines.Where(l => l.StartsWith("text Panel_Value: ")));
            Assert.Equal(new[] { "text Panel_Coins: 1", "text Panel_Coins: 0" }, lines.Where(l => l.StartsWith("text Panel_Coins: ")));
            int coin = Array.IndexOf(lines, "prefs str_money = 32");
            Assert.True(coin >= 0 && coin < Array.IndexOf(lines, "text Panel_Value: 7"));
            Assert.Equal(new[] { "prefs record_5 = 7" }, lines.Where(l => l.StartsWith("prefs record_5")));
            Assert.Equal("7", run.Prefs()["record_5"]);
            Assert.EndsWith("screen=03_Choose_Animal coins=" + run.Prefs()["str_money"], run.Status.Last());
        }

        /// <summary>The time runs out on the second level with four icons lit while a monkey peeks:
        /// a tap on it behind the results panel catches nothing and starts no level.</summary>
        [Fact]
        public void AMonkeyLeftPeekingWhenTheTimeRunsOutCannotBeCaught()
        {
            Play run = Play.Run(Play.ToGame(5) + FirstLevel + "wait 9.18\ntap Monkey_1\nwait 6.78\ntap Monkey_1\n"
                + "wait 7.09\ntap Monkey_1\nwait 7.40\ntap Monkey_1\nwait 40\ntap Monkey_1\nwait 10\ntap Panel_Exit\nwait 5\n");
            Assert.Equal("", run.Errors);
            Assert.DoesNotContain(run.Lines, l => l.StartsWith("error:"));
            string[] lines = run.Lines;
            int panel = Array.IndexOf(lines, "text Panel_Value: 9");
            Assert.True(panel > 0);
            Assert.DoesNotContain(lines.Skip(panel + 1), l => l.StartsWith("text G5_Timer: ") || l.StartsWith("text Panel_Value: "));
            Assert.Equal(new[] { "prefs record_5 = 9" }, lines.Where(l => l.StartsWith("prefs record_5")));
            Assert.EndsWith("screen=03_Choose_Animal coins=" + run.Prefs()["str_money"], run.Status.Last());
        }
    }
}
