// The host program: does Unity's part for the game (builds the scene, starts Launcher, runs
// frames, delivers clicks and taps) and reads commands from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static class Program
    {
        const string Usage = "commands: click PATH [N], tap PATH [N], wait SECONDS, move PATH X Y, show, quit";

        public static void Main(string[] args)
        {
            Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "PersistentData");
            Directory.CreateDirectory(Application.persistentDataPath);
            // Unity measures deltaTime each frame; here it is fixed, so Wait(2f) always runs 120
            // frames.
            Time.deltaTime = 1f / 60;

            Scene.Build();
            new Launcher().Run();
            Wait(2f);
            Console.WriteLine(Usage);

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) { continue; }
                Console.WriteLine("> " + line.Trim());
                try
                {
                    Run(words[0], words.Skip(1).ToArray());
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            Game.Close();
        }

        static void Run(string command, string[] words)
        {
            switch (command)
            {
                case "click": Click(words); break;
                case "tap": Tap(words); break;
                case "wait": Wait(Number(words[0])); break;
                case "move": Move(words); break;
                case "show": Show(); break;
                default: Console.WriteLine(Usage); break;
            }
        }

        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        static void Frame()
        {
            Game.EventSystem.Update();
            Host.Frame();
        }

        static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>
        /// The N-th (from 1) active object at PATH; a path may hold spaces, and a last word that
        /// is a whole number is N.
        /// </summary>
        static GameObject Target(string[] words, int trailing = 0)
        {
            int n;
            string[] pathWords = words.Take(words.Length - trailing).ToArray();
            if (trailing == 0 && pathWords.Length > 1 && int.TryParse(pathWords.Last(), out n))
            {
                pathWords = pathWords.Take(pathWords.Length - 1).ToArray();
            }
            else
            {
                n = 1;
            }
            string path = string.Join(" ", pathWords);
            GameObject go = Host.AllObjects.Where(o => o.activeInHierarchy && PathOf(o) == path).Skip(n - 1).FirstOrDefault();
            if (go == null)
            {
                Console.WriteLine("no active object " + n + " at " + path);
            }
            return go;
        }

        static void Click(string[] words)
        {
            GameObject go = Target(words);
            if (go == null) { return; }
            // Unity delivers a click through a raycast, so an object on top could take it; here
            // onClick is invoked directly on the named button, with no hit test.
            Button button = go.GetComponent<Button>();
            if (button == null) { Console.WriteLine(go.name + " has no Button"); }
            else if (!button.interactable) { Console.WriteLine(go.name + " is not interactable"); }
            else { button.onClick.Invoke(); }
        }

        static void Tap(string[] words)
        {
            GameObject go = Target(words);
            if (go == null) { return; }
            // A frame first lets the camera settle where the game moves it.
            Frame();
            Host.Press(Camera.main.WorldToScreenPoint(go.transform.position));
            Frame();
        }

        static void Move(string[] words)
        {
            GameObject go = Target(words, 2);
            if (go == null) { return; }
            go.transform.position = new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1]), go.transform.position.z);
        }

        static void Show()
        {
            foreach (GameObject go in Host.AllObjects.Where(o => o.activeInHierarchy))
            {
                string path = PathOf(go);
                Text text = go.GetComponent<Text>();
                AudioSource audio = go.GetComponent<AudioSource>();
                if (text != null && path.StartsWith("Global/UI/")) { Console.WriteLine(path + ": " + text.text); }
                if (audio != null && audio.isPlaying) { Console.WriteLine("playing: " + go.name); }
            }
        }
    }
}
