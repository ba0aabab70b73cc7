/*
 * Drives the host program as a child process from tests. Each run feeds a newline-separated
 * command script on standard input, followed by quit, and returns everything the program printed.
 * A run gets a fresh temp profile folder unless one is passed in. Saved reads that profile's
 * player.data back as JSON, and Shows and Count slice the returned output. Runs with ads off use a
 * folder built once, holding copies of the program files plus an AppConfig that sets Ads to false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Tests
{
    /// <summary>
    /// Runs the host program as a child process on a command script, with its own profile folder.
    /// </summary>
    static class Play
    {
        public const string Lobby = "Global/UI/LobbyCanvas/";
        public const string Playing = "Global/UI/GameCanvas/";
        /// <summary>
        /// Each of the three click commands ends in a newline, so this can be joined directly with
        /// other script text.
        /// </summary>
        public const string StartNormal = "click " + Lobby + "HomePage/Start\nclick " + Lobby + "ModePage/Normal\nclick " + Playing + "GuidePage/Play\n";
        public const string Die = "move GameRoot/Advencer 0 -50\nwait 1.1\n";

        static string adsOff;

        public static string Profile(string saved = null)
        {
            // A new GUID on every call keeps repeated or parallel tests from sharing a profile.
            string folder = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // When saved is null, the folder is left without a player.data file.
            if (saved != null) { File.WriteAllText(Path.Combine(folder, "player.data"), saved); }
            return folder;
        }

        public static JsonElement Saved(string profile)
        {
            // Throws if the profile has no player.data.
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(profile, "player.data"))).RootElement;
        }

        /// <summary>
        /// Ads off runs a copy of the program whose AppConfig says Ads false; adsReady false sets
        /// the ad stand-ins' one switch.
        /// </summary>
        public static string Run(string script, string profile = null, bool ads = true, bool adsReady = true, string lang = "en_US.UTF-8")
        {
            string bin = ads ? AppContext.BaseDirectory : AdsOff();
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(bin, "Play.dll"));
            start.ArgumentList.Add(profile ?? Profile());
            start.Environment["LANG"] = lang;
            start.Environment["STANDIN_ADS_NOT_READY"] = adsReady ? "0" : "1";
            using (Process process = Process.Start(start))
            {
                // Closing input after the appended quit ends the stream the child reads from.
                process.StandardInput.Write(script + "quit\n");
                process.StandardInput.Close();
                // Reading to the end before WaitForExit keeps a full output pipe from blocking the
                // child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        static string AdsOff()
        {
            if (adsOff == null)
            {
                string folder = Profile();
                foreach (string file in new[] { "Play.dll", "Game.dll", "Play.runtimeconfig.json", "Play.deps.json", "StreamingAssets/Language.txt" })
                {
                    // Creates the StreamingAssets subfolder before Language.txt is copied into it.
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                    File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(folder, file));
                }
                File.WriteAllText(Path.Combine(folder, "StreamingAssets/AppConfig.txt"), "{\"Ads\": false}");
                adsOff = folder;
            }
            return adsOff;
        }

        /// <summary>
        /// What each show printed, in order.
        /// </summary>
        public static string[] Shows(this string output)
        {
            // Splitting on a newline followed by "> " gives one piece per command echo, and only
            // the pieces starting with show are kept. For example, "a\n> show x\n> click y" gives
            // ["show x"].
            return output.Split("\n> ").Where(s => s.StartsWith("show")).ToArray();
        }

        public static int Count(this string output, string text)
        {
            // Counts lines that begin with text, not occurrences anywhere within a line.
            return output.Split('\n').Count(l => l.StartsWith(text));
        }
    }
}
