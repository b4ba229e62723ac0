/*
 * Drives the main menu through command scripts with Play.Run, each in a fresh load of the game,
 * and checks the log lines and per-command status lines for screen changes, interstitials, store
 * requests, paid state and bad input.
 */
using System;
using System.Reflection;
using Xunit;

namespace Zoo.Tests
{
    public class MenuTests
    {
        [Fact]
        public void PlayOpensTheMapWithAnInterstitialAndBackReturns()
        {
            // Status[2] follows the wait after tap Play; Status[4] follows the last wait after tap
            // Back.
            Play run = Play.Run("wait 4\ntap Play\nwait 5\ntap Back\nwait 5\n");
            Assert.Equal("", run.Errors);
            Assert.Contains("ads: interstitial shown", run.Lines);
            Assert.Contains("screen=02_Choose_Section ", run.Status[2]);
            Assert.Contains("screen=01_Start_Screen ", run.Status[4]);
        }

        [Fact]
        public void ScoreSiteAndTheUnpaidNoAdsAskTheSdkAndExitEndsTheApp()
        {
            // Bad commands log error lines to the output, not to Errors; ten commands print only
            // seven status lines.
            Play run = Play.Run("wait 4\ntap Score\ntap Site\ntap NoAds\nwait 1\ntap Nowhere\njump\ntap Exit\nwait 2\ntap Play\n");
            int rate = run.IndexOf("app: rate requested");
            int site = run.IndexOf("app: site requested", rate);
            int store = run.IndexOf("store: disableads not paid");
            // IndexOf returns -1 when a line is absent, so each request must appear, with site
            // after rate.
            Assert.True(rate > 0 && site > rate && store > 0);
            Assert.Contains("error: no active object named Nowhere on the screen", run.Lines);
            Assert.Contains("error: not a command: jump", run.Lines);
            Assert.True(run.IndexOf("app: exit requested") > site);
            Assert.Equal(7, run.Status.Length);
            Assert.Equal("", run.Errors);
        }

        [Fact]
        public void PaidNoAdsHidesTheButtonAndStopsInterstitials()
        {
            // Runs on the game's assembly before the runner starts, marking disableads paid.
            Action<Assembly> paid = zoo =>
            {
                Type bridge = zoo.GetType("YPurchaseBridge");
                bridge.GetMethod("MarkPaid").Invoke(null, new[] { Enum.Parse(bridge.GetNestedType("NonConsumable"), "disableads") });
            };
            Play run = Play.Run("wait 4\ntap NoAds\ntap Play\nwait 5\n", before: paid);
            Assert.Contains("error: no active object named NoAds on the screen", run.Lines);
            Assert.DoesNotContain("ads: interstitial shown", run.Lines);
            Assert.Contains("screen=02_Choose_Section ", run.Status[2]);
        }
    }
}
