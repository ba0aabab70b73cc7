/*
 * Tests each job of the host program from start to end. A script of clicks, taps, moves, waits and
 * show commands goes to Run, and the tests check the printed snapshots and the profile JSON that
 * Saved reads back after the run. Profile() gives a fresh profile, built from JSON when one is
 * passed, so each test starts from known gold, best scores, guide and language. Lobby and Playing
 * begin the object paths of the lobby and of a run, and StartNormal and Die are shared pieces of
 * script.
 */
using System.IO;
using Xunit;
using static Tests.Play;

namespace Tests
{
    // One test a job, each through the host program.
    public class JobTests
    {
        [Fact]
        public void StartLoadsTheLanguageOfTheSystemOrChineseAndPlaysLobbyMusic()
        {
            // Each test needs its own profile, because each run saves the language it picked.
            string english = Profile(), unknown = Profile();
            // With no saved language and Run's default system language, start-up shows the English
            // title and plays BGM_InGame in the lobby.
            string shown = Run("show\n", english).Shows()[0];
            Assert.Contains(Lobby + "HomePage/Title: Downhill Rider", shown);
            Assert.Contains("playing: BGM_InGame(Clone)", shown);
            Assert.Equal("English", Saved(english).GetProperty("Language").GetString());

            // C.UTF-8 matches no known language, so the Chinese texts load and ChineseSimplified
            // is saved.
            Assert.Contains(Lobby + "HomePage/Title: 摩托下坡", Run("show\n", unknown, lang: "C.UTF-8"));
            Assert.Equal("ChineseSimplified", Saved(unknown).GetProperty("Language").GetString());
        }

        [Fact]
        public void LobbyShowsBestScoresAboveZeroAndTheMissionLevels()
        {
            // Start opens the mode page, Mission opens the level list and Back returns to the mode
            // page. A show follows each step.
            string[] shows = Run("click " + Lobby + "HomePage/Start\nshow\nclick " + Lobby + "ModePage/Mission\nshow\nclick " + Lobby + "MissionPage/Back\nshow\n",
                Profile("{\"HighestScore_Normal\":40,\"Language\":\"English\"}")).Shows();
            // The Normal best of 40 is above zero, so it shows. Challenge has no saved score, so
            // its Highest line is left out.
            Assert.Contains(Lobby + "ModePage/Normal/Highest: 40", shows[0]);
            Assert.DoesNotContain(Lobby + "ModePage/Challenge/Highest:", shows[0]);
            Assert.DoesNotContain(Lobby + "HomePage", shows[0]);
            // Twenty level items are cloned from ItemProto, and one of them is labelled 20.
            Assert.Equal(20, shows[1].Count(Lobby + "MissionPage/Scroll View/Content/ItemProto(Clone)/Text:"));
            Assert.Contains("ItemProto(Clone)/Text: 20", shows[1]);
            Assert.Contains(Lobby + "ModePage/Mission/Text: Mission", shows[2]);
            // Back removes the cloned level items.
            Assert.DoesNotContain("ItemProto(Clone)", shows[2]);
        }

        [Fact]
        public void PickedLanguageSwitchesTextsAndIsKept()
        {
            string profile = Profile();
            // Setting lists the languages and Back returns home still in English. Clicking the
            // cloned item with argument 1 then switches the texts to Chinese.
            string[] shows = Run("click " + Lobby + "HomePage/Setting\nshow\nclick " + Lobby + "SettingPage/Back\nshow\nclick " + Lobby + "HomePage/Setting\nclick " + Lobby + "SettingPage/Scroll View/Content/ItemProto(Clone) 1\nshow\n", profile).Shows();
            Assert.Contains("ItemProto(Clone)/Text: 简体中文", shows[0]);
            Assert.Contains("ItemProto(Clone)/Text: English", shows[0]);
            Assert.Contains(Lobby + "HomePage/Title: Downhill Rider", shows[1]);
            Assert.Contains(Lobby + "HomePage/Title: 摩托下坡", shows[2]);
            Assert.Equal("ChineseSimplified", Saved(profile).GetProperty("Language").GetString());

            // A new run on the same profile starts in the saved language rather than the system
            // one.
            Assert.Contains(Lobby + "HomePage/Title: 摩托下坡", Run("show\n", profile));
        }

        [Fact]
        public void NormalRunScoresTapsAfterTheGuideAndBuildsMoreTerrain()
        {
            string profile = Profile();
            // The guide tip shows before the first tap, and Play on the guide page ends the guide,
            // which saves PassGuide as true.
            string script = "click " + Lobby + "HomePage/Start\nclick " + Lobby + "ModePage/Normal\nshow\ntap GameRoot/Group(Clone)/Block\nclick " + Playing + "GuidePage/Play\n";
            // Each move brings the rider near the control line, which is then built 3 groups lower.
            for (int i = 0; i < 7; i++)
            {
                // InvariantCulture keeps the decimal point a dot on any locale. The y values step
                // down by 8.37 from -3.23 and reach about -53.45 at i = 6.
                script += "move GameRoot/Advencer 0 " + (-3.23 - 8.37 * i).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\nwait 0.1\n";
            }
            // After the moves, these two taps leave a score of 5 and 1 gold, and that gold is
            // saved.
            script += "tap GameRoot/Group(Clone)/Block 20\ntap GameRoot/Group(Clone)/Atlas_1_05_001\nwait 0.1\nshow\n";

            string[] shows = Run(script, profile).Shows();
            Assert.Contains(Playing + "GuidePage/Tips1: Tap a block to clear it", shows[0]);
            Assert.Contains(Playing + "MainPage/Score/Val: 5", shows[1]);
            Assert.Contains(Playing + "MainPage/Gold/Val: 1", shows[1]);
            Assert.True(Saved(profile).GetProperty("PassGuide").GetBoolean());
            Assert.Equal(1, Saved(profile).GetProperty("Gold").GetInt64());
        }

        [Fact]
        public void ChallengeCountsDownFromSixtyAndEndsInContinue()
        {
            // Waiting 1 second leaves 59.0 on the clock. Another 59.5 seconds takes the total past
            // 60, so time runs out and the continue page asks Continue?
            string output = Run("click " + Lobby + "HomePage/Start\nclick " + Lobby + "ModePage/Challenge\nwait 1\nshow\nwait 59.5\nshow\n");
            string[] shows = output.Shows();
            Assert.Contains("Time is up!", output);
            Assert.Contains(Playing + "MainPage/Time/Val: 59.0", shows[0]);
            Assert.DoesNotContain(Playing + "ContinuePage", shows[0]);
            Assert.Contains(Playing + "ContinuePage/Image/Title: Continue?", shows[1]);
        }
    
        [Fact]
        public void MissionLevelEndsAtItsPiecesThenYesPlaysTheNextAndNoSettles()
        {
            // Clicking the level item with argument 2 starts level 2, and Play closes its guide
            // page.
            string mission = "click " + Lobby + "HomePage/Start\nclick " + Lobby + "ModePage/Mission\nclick " + Lobby + "MissionPage/Scroll View/Content/ItemProto(Clone) 2\nclick " + Playing + "GuidePage/Play\n";
            // Level 2 has 5 pieces: 3 at the start, 2 more when the rider nears the control line.
            string level2 = "move GameRoot/Advencer 0 -3\nwait 0.1\nmove GameRoot/Advencer 0 -13.2\nwait 1.1\nshow\n";
            // Level 3 has 7 pieces: 3, then 3, then 1.
            string level3 = "move GameRoot/Advencer 0 -3\nwait 0.1\nmove GameRoot/Advencer 0 -11.6\nwait 0.1\nmove GameRoot/Advencer 0 -18.8\nwait 1.1\n";
            // Yes after the first level plays the next one, and No after the second settles the
            // run.
            string yes = "click " + Playing + "ContinuePage/Image/Btns/Yes\n", no = "click " + Playing + "ContinuePage/Image/Btns/No\nshow\n";

            string output = Run(mission + level2 + yes + level3 + no);
            string[] shows = output.Shows();
            Assert.Contains(Playing + "ContinuePage/Image/Title: Continue?", shows[0]);
            // This line is printed when the next level starts: its total of 7 matches level 3's
            // pieces, and none are counted yet.
            Assert.Contains("SelectLevel: 2, CurrentNums: 0, TotalNums: 7", output);
            // The mission run settles with score 0 and shows no Highest line.
            Assert.Contains(Playing + "SettlePage/Image/Score: 0", shows[1]);
            Assert.DoesNotContain(Playing + "SettlePage/Image/Highest:", shows[1]);
        }

        [Fact]
        public void PauseStopsTheRunUntilPlayAndLobbyEndsIt()
        {
            // Each tap is followed by a short wait and a snapshot, to see whether it scored.
            string tap = "tap GameRoot/Group(Clone)/Block\nwait 0.1\nshow\n";
            string[] shows = Run(StartNormal + "click " + Playing + "MainPage/Pause\n" + tap + "click " + Playing + "MenuPage/Play\n" + tap
                + "click " + Playing + "MainPage/Pause\nclick " + Playing + "MenuPage/Lobby\nwait 0.1\nshow\n").Shows();
            // While the game is paused the tap scores nothing, and BGM_Title is playing.
            Assert.Contains(Playing + "MainPage/Score/Val: 0", shows[0]);
            Assert.Contains("playing: BGM_Title(Clone)", shows[0]);
            // After Play, the same tap scores 5.
            Assert.Contains(Playing + "MainPage/Score/Val: 5", shows[1]);
            // Lobby ends the run: no Playing objects are left, and BGM_InGame replaces BGM_Title.
            Assert.Contains(Lobby + "HomePage/Title: Downhill Rider", shows[2]);
            Assert.DoesNotContain(Playing, shows[2]);
            Assert.Contains("playing: BGM_InGame(Clone)", shows[2]);
            Assert.DoesNotContain("playing: BGM_Title(Clone)", shows[2]);
        }

        [Fact]
        public void GoldContinueKeepsTheScoreAndCostsMoreEachTime()
        {
            // With 25 gold, the first continue costs 10 and leaves 15. The second costs 20, which
            // 15 can't cover.
            string profile = Profile("{\"Gold\":25,\"PassGuide\":true,\"Language\":\"English\"}");
            // With ads off, no video is offered, so the continue is paid in gold.
            string output = Run(StartNormal + "tap GameRoot/Group(Clone)/Block\n" + Die + "show\nclick " + Playing + "ContinuePage/Image/Btns/Yes\nwait 0.1\nshow\n"
                + Die + "show\nclick " + Playing + "ContinuePage/Image/Btns/Yes\n", profile, ads: false);
            string[] shows = output.Shows();
            Assert.Contains(Playing + "ContinuePage/Image/Tips: Continue for 10 gold", shows[0]);
            Assert.Contains(Playing + "ContinuePage/Image/Btns/Yes/Text: x10", shows[0]);
            Assert.Contains(Playing + "MainPage/Score/Val: 5", shows[1]);
            Assert.Contains(Playing + "MainPage/Gold/Val: 15", shows[1]);
            // The higher price turns the second death into Game over with Yes disabled, and the
            // saved gold stays 15.
            Assert.Contains(Playing + "ContinuePage/Image/Title: Game over", shows[2]);
            Assert.Contains(Playing + "ContinuePage/Image/Tips: Not enough gold: continuing costs 20", shows[2]);
            Assert.Contains("Yes is not interactable", output);
            Assert.Equal(15, Saved(profile).GetProperty("Gold").GetInt64());
        }

        [Fact]
        public void SettleShowsTheScoreAndAgainOrLobby()
        {
            string settle = "click " + Playing + "ContinuePage/Image/Btns/No\nshow\n";
            // One tap, a death and No lead to the settle page, and Again restarts at score 0. A
            // second death, No on the continue and No on the settle page go back to the lobby.
            string[] shows = Run(StartNormal + "tap GameRoot/Group(Clone)/Block\n" + Die + settle + "click " + Playing + "SettlePage/Image/Btns/Yes\nwait 0.1\nshow\n"
                + Die + "click " + Playing + "ContinuePage/Image/Btns/No\nclick " + Playing + "SettlePage/Image/Btns/No\nshow\n").Shows();
            // A first score of 5 is also the best, so Highest shows 5.
            Assert.Contains(Playing + "SettlePage/Image/Score: 5", shows[0]);
            Assert.Contains(Playing + "SettlePage/Image/Highest: 5", shows[0]);
            Assert.Contains(Playing + "SettlePage/Image/Btns/Yes/Text: Again", shows[0]);
            Assert.Contains(Playing + "MainPage/Score/Val: 0", shows[1]);
            Assert.DoesNotContain("SettlePage", shows[1]);
            Assert.Contains(Lobby + "HomePage/Title: Downhill Rider", shows[2]);
        }

        [Fact]
        public void DeathKeepsTheModesBestScore()
        {
            string profile = Profile("{\"PassGuide\":true,\"Language\":\"English\"}");
            // Turns down the continue, leaves the settle page for the lobby and opens the mode
            // page again.
            string toLobby = "click " + Playing + "ContinuePage/Image/Btns/No\nclick " + Playing + "SettlePage/Image/Btns/No\nclick " + Lobby + "HomePage/Start\n";
            string tap = "tap GameRoot/Group(Clone)/Block\ntap GameRoot/Group(Clone)/Block\n";
            // Two taps give 10 in Normal and three give 15 in Challenge. Each death keeps the best
            // score of its own mode.
            string shown = Run(StartNormal + tap + Die + toLobby + "click " + Lobby + "ModePage/Challenge\n" + tap + "tap GameRoot/Group(Clone)/Block\n" + Die + toLobby + "show\n", profile).Shows()[0];
            Assert.Contains(Lobby + "ModePage/Normal/Highest: 10", shown);
            Assert.Contains(Lobby + "ModePage/Challenge/Highest: 15", shown);
            Assert.Equal(10, Saved(profile).GetProperty("HighestScore_Normal").GetInt64());
        }

        [Fact]
        public void QuitRunsTheDestroySystems()
        {
            string profile = Profile("{\"Gold\":7,\"Language\":\"English\"}");
            // An empty run with ads off must leave the profile's 7 gold and unset PassGuide
            // unchanged.
            string output = Run("", profile, ads: false);
            // The text after commands:, up to the first JSON starting with {"Id", must end with
            // Destroy. So the destroy systems run last before that JSON.
            Assert.EndsWith("Destroy", output.Substring(0, output.IndexOf("{\"Id\"", output.IndexOf("commands:"))).Trim());
            Assert.Equal(7, Saved(profile).GetProperty("Gold").GetInt64());
            Assert.False(Saved(profile).GetProperty("PassGuide").GetBoolean());
        }
    }
}
