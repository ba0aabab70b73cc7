/*
 * Tests parts of the program directly in the test process, without starting the game: JsonHelper,
 * including a type marked with its own builder, NotificationManager, the PlayerModel profile file,
 * AdsManager with the ad helpers, and GameAgent's analytics calls. Several of these keep static
 * state or print to Console. Captured swaps the console writer for the length of one call, and the
 * assembly attribute runs the tests one at a time so no two tests share that state at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ETModel;
using IxvaTra;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The parts that need no started game, in the test process.
    public class PartsTests
    {
        /// <summary>
        /// The attribute names ReversedBuilder, and the JSON test relies on JsonHelper passing the
        /// raw string to that builder.
        /// </summary>
        [JsonDeserialize(typeof(ReversedBuilder))]
        public class Reversed
        {
            public string Text;
        }

        public class ReversedBuilder : IJsonDeserializer<Reversed>
        {
            /// <summary>
            /// Reverses the characters, so "abc" gives Text "cba", which shows that the builder
            /// ran.
            /// </summary>
            public Reversed Deserialize(string str)
            {
                char[] chars = str.ToCharArray();
                Array.Reverse(chars);
                return new Reversed { Text = new string(chars) };
            }
        }

        /// <summary>
        /// Adds "name:type:content" to a list that several recorders share, so one list shows the
        /// order in which the listeners were called.
        /// </summary>
        class Recorder : INotificationListener
        {
            public List<string> Seen;
            public string Name;

            public void Handle(NotificationData data)
            {
                Seen.Add(Name + ":" + data.Type + ":" + data.Content);
            }
        }

        static string Captured(Action action)
        {
            // Console.Out is process-wide. The finally puts the old writer back even if the action
            // throws, so later output isn't caught by this writer.
            TextWriter console = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try { action(); } finally { Console.SetOut(console); }
            return writer.ToString();
        }

        [Fact]
        public void JsonHelperUsesJsonUtilityOrTheMarkedBuilder()
        {
            // An unmarked type goes the plain JSON way: a default AppConfig serializes compactly
            // with Ads false.
            Assert.True(IxvaTra.JsonHelper.Deserialize<AppConfig>("{\"Ads\": true}").Ads);
            Assert.Equal("{\"Ads\":false}", IxvaTra.JsonHelper.Serialize(new AppConfig()));
            Assert.Equal("cba", IxvaTra.JsonHelper.Deserialize<Reversed>("abc").Text);
        }

        [Fact]
        public void NotificationsReachListenersInOrderUntilUnregistered()
        {
            var seen = new List<string>();
            var first = new Recorder { Seen = seen, Name = "first" };
            var second = new Recorder { Seen = seen, Name = "second" };
            // first registers before second, so the notice with 7 reaches first and then second.
            NotificationManager.Regist("Test_Event", first);
            NotificationManager.Regist("Test_Event", second);

            NotificationManager.Notify("Test_Event", 7);
            NotificationManager.UnRegist("Test_Event", first);
            NotificationManager.Notify("Test_Event", 8);
            NotificationManager.UnRegist("Test_Event", second);
            // With both listeners removed, 9 reaches no one.
            NotificationManager.Notify("Test_Event", 9);

            Assert.Equal(new[] { "first:Test_Event:7", "second:Test_Event:7", "second:Test_Event:8" }, seen);
        }

        [Fact]
        public void ProfileKeepsSavedFieldsAndLeavesOutScoreAndDuration()
        {
            // FilePath is static, so it is set to a fresh temp file before Save. This keeps the
            // test from reading an older profile.
            PlayerModelHelper.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".data");
            var saved = new PlayerModel { Id = 3, Name = "rider", Sex = Gender.Female, Gold = 12, HighestScore_Normal = 40, HighestScore_Challenge = 25, PassGuide = true, Language = "English", Score = 99, Duration = 5 };
            PlayerModelHelper.Save(saved);

            var read = new PlayerModel();
            PlayerModelHelper.Read(read);

            // Serializing the saved model and the read-back model must give the same text, while
            // Score 99 and Duration 5 come back as 0 and never reach the file.
            Assert.Equal(PlayerModelHelper.Serialize(saved), PlayerModelHelper.Serialize(read));
            Assert.Equal("English", read.Language);
            Assert.Equal(0, read.Score);
            Assert.Equal(0f, read.Duration);
            Assert.DoesNotContain("Score\":99", File.ReadAllText(PlayerModelHelper.FilePath));
        }

        [Fact]
        public void AdsManagerRunsEachActionOnceWhenItsAdEndsAndUsedAdsAreReplaced()
        {
            Captured(AdsManager.Initialize);
            // Seventy frames are run before readiness is checked.
            for (int i = 0; i < 70; i++) { Host.Frame(); }

            int video = 0, interstitial = 0;
            Assert.True(AdsManager.LongVideoHasReady());
            AdsManager.PlayLongVideo(() => video++);
            Assert.Equal(0, video);
            // The long video's action runs on the next frame, not inside PlayLongVideo.
            Host.Frame();
            Assert.Equal(1, video);
            // A null action is accepted, and the short video leaves the long video's count at 1.
            AdsManager.PlayShortVideo(null);
            Host.Frame();
            Assert.Equal(1, video);

            Assert.True(AdsManager.InterstitialHasReady());
            AdsManager.PlayInterstitial(() => interstitial++);
            // The interstitial's action runs at once. The used ad is then not ready until another
            // 70 frames have run.
            Assert.Equal(1, interstitial);
            Assert.False(AdsManager.InterstitialHasReady());
            for (int i = 0; i < 70; i++) { Host.Frame(); }
            Assert.True(AdsManager.InterstitialHasReady());

            // Showing a second banner destroys the first one.
            string banners = Captured(() => { GoogleAdsHelper.ShowBanner(GoogleMobileAds.Api.AdPosition.Bottom); GoogleAdsHelper.ShowBanner(GoogleMobileAds.Api.AdPosition.Top); });
            Assert.Contains("BannerView destroyed", banners);
        }

        [Fact]
        public void GameAgentCallsReachTheAnalytics()
        {
            string output = Captured(() =>
            {
                // Init with true turns logging on, which prints SetLogEnabled(True).
                GameAgent.Init(true);
                GameAgent.Event("level", new GameAgentData { Key = "n", Value = "3" });
                // An event with a number and no data prints empty braces followed by the number.
                GameAgent.Event("gold", 5);
            });

            Assert.Contains("Umeng.Start()", output);
            Assert.Contains("Umeng.SetLogEnabled(True)", output);
            Assert.Contains("Umeng.Event(level, {n=3})", output);
            Assert.Contains("Umeng.Event(gold, {}, 5)", output);
        }
    }
}
