/*
 * Checks that a first start grants 100 coins and one free animal, and that a later run on the same
 * prefs file keeps the coins.
 */
using Xunit;

namespace Zoo.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshStartGivesHundredCoinsAndOneAnimalOnTheMainMenu()
        {
            Play run = Play.Run("wait 4\n");
            Assert.Contains("prefs str_money = 100", run.Lines);
            Assert.Equal("t=4.00 screen=01_Start_Screen coins=100", run.Status[0]);
            Assert.Single(run.Lines, l => l.StartsWith("prefs animal_") && l.EndsWith(" = y999999"));
            Assert.Equal("", run.Errors);

            // With the saved file, no str_money write is logged, yet coins still read 100.
            Play again = Play.Run("wait 1\n", run.PrefsFile);
            Assert.DoesNotContain(again.Lines, l => l.StartsWith("prefs str_money"));
            Assert.Equal("t=1.00 screen=01_Start_Screen coins=100", again.Status[0]);
        }
    }
}
