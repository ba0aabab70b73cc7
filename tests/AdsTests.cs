/*
 * Sends scripts of commands through Play.Run and checks the text the host program prints, with ads
 * on unless a test turns them off. The tests cover the ad and analytics messages at start and
 * quit, the free continue through a rewarded video, the gold continue when no video is ready, and
 * the ad shown after every third death. Run takes the script, an optional profile and the ads,
 * adsReady and lang switches. The tests read Shows() as one snapshot per show command, in script
 * order.
 */
using System.Linq;
using Xunit;
using static Tests.Play;

namespace Tests
{
    // The ad and analytics jobs, through the host program with ads on.
    public class AdsTests
    {
        [Fact]
        public void StartInitializesTheAdsAndShowsTheBannerOnlyWithAdsOn()
        {
            // An empty script still starts and quits the program, so this output holds only what
            // start-up and closing print.
            string output = Run("");
            Assert.Contains("Initialize Unity Ads.", output);
            Assert.Contains("Google Mobile Ads: initialized", output);
            Assert.Contains("Interstitial, HandleAdLoaded", output);
            Assert.Contains("Google Mobile Ads: banner shown at Bottom", output);

            // With ads off, neither ad service prints anything.
            string off = Run("", ads: false);
            Assert.DoesNotContain("Unity Ads", off);
            Assert.DoesNotContain("Google Mobile Ads", off);
        }

        [Fact]
        public void RewardedVideoContinuesFreeOncePerRun()
        {
            // One tap scores 5 before the first death. The first Yes plays the rewarded video, so
            // the run goes on with score 5 and gold still 0. The second death in the same run gets
            // no second free continue.
            string output = Run(StartNormal + "tap GameRoot/Group(Clone)/Block\n" + Die + "show\nclick " + Playing + "ContinuePage/Image/Btns/Yes\nwait 0.1\nshow\n"
                + Die + "show\nclick " + Playing + "ContinuePage/Image/Btns/Yes\n");
            string[] shows = output.Shows();
            // The free offer shows a tip but puts no gold price on the Yes button.
            Assert.Contains(Playing + "ContinuePage/Image/Tips: Watch a video to continue for free", shows[0]);
            Assert.DoesNotContain(Playing + "ContinuePage/Image/Btns/Yes/Text", shows[0]);
            Assert.Contains("Unity Ads: showing rewardedVideo", output);
            Assert.Contains(Playing + "MainPage/Score/Val: 5", shows[1]);
            Assert.Contains(Playing + "MainPage/Gold/Val: 0", shows[1]);
            Assert.DoesNotContain("ContinuePage", shows[1]);
            // Once the run's one continue is used, the second death shows Game over and Yes can't
            // be pressed.
            Assert.Contains(Playing + "ContinuePage/Image/Title: Game over", shows[2]);
            Assert.Contains("Yes is not interactable", output);
        }

        [Fact]
        public void WithoutAReadyVideoTheContinueCostsGoldOncePerRun()
        {
            string profile = Profile("{\"Gold\":25,\"PassGuide\":true,\"Language\":\"English\"}");
            // With adsReady false there is no video to show, so the continue falls back to gold.
            // The 25 gold pays 10, leaving 15 saved, and the second death is Game over.
            string output = Run(StartNormal + Die + "show\nclick " + Playing + "ContinuePage/Image/Btns/Yes\nwait 0.1\n" + Die + "show\nclick " + Playing + "ContinuePage/Image/Btns/Yes\n", profile, adsReady: false);
            string[] shows = output.Shows();
            Assert.Contains(Playing + "ContinuePage/Image/Tips: Continue for 10 gold", shows[0]);
            Assert.DoesNotContain("Unity Ads: showing", output);
            Assert.Contains(Playing + "ContinuePage/Image/Title: Game over", shows[1]);
            Assert.Contains("Yes is not interactable", output);
            Assert.Equal(15, Saved(profile).GetProperty("Gold").GetInt64());
        }

        [Fact]
        public void EveryThirdDeathPlaysAnAdBeforeSettling()
        {
            // No turns down the continue, and Again on the settle page starts the next run.
            string no = "click " + Playing + "ContinuePage/Image/Btns/No\n", again = "click " + Playing + "SettlePage/Image/Btns/Yes\n";
            // The ad (interstitial or short video, at random) runs on deaths 3, 6, ... 30.
            string cycle = Die + no + "show\n" + again + Die + no + "show\n" + again + Die + no + "wait 0.1\nshow\n" + again;
            // Ten cycles of three deaths give 30 deaths and 30 show commands.
            string output = Run(StartNormal + string.Concat(Enumerable.Repeat(cycle, 10)));

            string[] shows = output.Shows();
            Assert.Equal(30, shows.Length);
            // There are no taps, so every settle shows a score of 0.
            Assert.All(shows, shown => Assert.Contains(Playing + "SettlePage/Image/Score: 0", shown));
            // One ad per three deaths gives 10 ads. The count adds both ad kinds because either
            // one may be chosen.
            Assert.Equal(10, output.Count("Google Mobile Ads: interstitial shown") + output.Count("Unity Ads: showing video"));
        }

        [Fact]
        public void QuitClosesTheAds()
        {
            // The text after the last Destroy is what quitting prints, so both ads must be torn
            // down there.
            string closing = Run("").Split("Destroy").Last();
            Assert.Contains("Google Mobile Ads: BannerView destroyed", closing);
            Assert.Contains("Google Mobile Ads: InterstitialAd destroyed", closing);
        }

        [Fact]
        public void StartStartsTheAnalyticsWithLogging()
        {
            // The analytics start with logging on even with an empty script.
            string output = Run("");
            Assert.Contains("Umeng.Start()", output);
            Assert.Contains("Umeng.SetLogEnabled(True)", output);
        }
    }
}
