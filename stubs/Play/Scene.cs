// The scene the host loads: blank placeholders for every object the game looks up, with the
// components it gets from them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    static class Scene
    {
        const string Lobby = "Global/UI/LobbyCanvas/";
        const string Playing = "Global/UI/GameCanvas/";

        // Each line: a path, then the components of the object at its end
        // (B Button, T Text, I Image, A AudioSource).
        static readonly string[] Objects =
        {
            Lobby + "HomePage/Start B", Lobby + "HomePage/Setting B", Lobby + "HomePage/Title T", Lobby + "HomePage/Tips T",
            Lobby + "ModePage/Normal B", Lobby + "ModePage/Normal/Text T", Lobby + "ModePage/Normal/HighestTips T", Lobby + "ModePage/Normal/Highest T",
            Lobby + "ModePage/Challenge B", Lobby + "ModePage/Challenge/Text T", Lobby + "ModePage/Challenge/HighestTips T", Lobby + "ModePage/Challenge/Highest T",
            Lobby + "ModePage/Mission B", Lobby + "ModePage/Mission/Text T",
            Lobby + "MissionPage/Back B", Lobby + "SettingPage/Back B", Lobby + "SettingPage/Title T",
            Playing + "MainPage/Pause B", Playing + "MainPage/Score/Val T", Playing + "MainPage/Gold/Val T", Playing + "MainPage/Time/Val T",
            Playing + "MenuPage/Play B", Playing + "MenuPage/Lobby B",
            Playing + "GuidePage/Play B", Playing + "GuidePage/Tips1 T", Playing + "GuidePage/Tips2 T",
            Playing + "ContinuePage/Image/Title T", Playing + "ContinuePage/Image/Tips T",
            Playing + "ContinuePage/Image/Btns/Yes B", Playing + "ContinuePage/Image/Btns/Yes/Text T", Playing + "ContinuePage/Image/Btns/Yes/Text2 T",
            Playing + "ContinuePage/Image/Btns/Yes/Image I", Playing + "ContinuePage/Image/Btns/Yes/Image2 I",
            Playing + "ContinuePage/Image/Btns/No B", Playing + "ContinuePage/Image/Btns/No/Text T",
            Playing + "SettlePage/Image/TipsScore T", Playing + "SettlePage/Image/Score T", Playing + "SettlePage/Image/TipsHighest T", Playing + "SettlePage/Image/Highest T",
            Playing + "SettlePage/Image/Btns/Yes B", Playing + "SettlePage/Image/Btns/Yes/Text T", Playing + "SettlePage/Image/Btns/No B", Playing + "SettlePage/Image/Btns/No/Text T",
            "Audio/BGM_InGame A", "Audio/BGM_Title A", "Audio/SE_Button A", "Audio/SE_Bound A", "Audio/SE_Gameover A",
        };

        /// <summary>
        /// Unity loads a scene from a saved asset; Build instead makes each object from the table,
        /// with only the listed components at their defaults.
        /// </summary>
        public static void Build()
        {
            foreach (string line in Objects)
            {
                string[] words = line.Split(' ');
                GameObject go = Make(words[0]);
                if (words[1].Contains('B')) { go.AddComponent<Button>(); }
                if (words[1].Contains('T')) { go.AddComponent<Text>(); }
                if (words[1].Contains('I')) { go.AddComponent<Image>(); }
                if (words[1].Contains('A')) { go.AddComponent<AudioSource>(); }
            }
            foreach (string page in new[] { "MissionPage", "SettingPage" })
            {
                GameObject content = Make(Lobby + page + "/Scroll View/Content");
                content.AddComponent<ContentSizeFitter>();
                Make(Lobby + page + "/Scroll View").AddComponent<ScrollRect>().content = content.transform;
                GameObject item = Make(Lobby + page + "/ItemProto");
                item.AddComponent<Button>();
                Make(Lobby + page + "/ItemProto/Text").AddComponent<Text>();
                item.SetActive(false);
            }

            // The terrain: the rider above three stacked groups, each 2.79 high with a block across
            // x = 0 at its bottom; the third has a coin.
            Make("GameRoot/StartPoint").transform.localPosition = new Vector3(0, 1, 0);
            Make("GameRoot/LevelStartPoint");
            Body(Make("GameRoot/Advencer"), 0, 1, 0.5f, 0.5f, "Player");
            for (int i = 0; i < 3; i++)
            {
                GameObject group = new GameObject("Group");
                group.transform.parent = Make("GameRoot/AllGroups").transform;
                group.SetActive(false);
                Body(Child(group, "Block"), 0, -2.5f, 3, 0.3f, "Block");
                if (i == 2) { Body(Child(group, "Atlas_1_05_001"), 1.2f, -1.2f, 0.4f, 0.4f, "Block"); }
            }
            Body(Make("GameRoot/ControlLine"), 0, -20, 40, 0.2f, "ControlLine");
            Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -30);
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        static void Body(GameObject go, float x, float y, float width, float height, string layer)
        {
            go.transform.localPosition = new Vector3(x, y, 0);
            go.layer = LayerMask.NameToLayer(layer);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }

        /// <summary>
        /// The object at the path, made with its parents where missing.
        /// </summary>
        static GameObject Make(string path)
        {
            string[] names = path.Split('/');
            GameObject go = Host.AllObjects.FirstOrDefault(o => o.transform.parent == null && o.name == names[0]) ?? new GameObject(names[0]);
            foreach (string name in names.Skip(1))
            {
                Transform child = go.transform.Find(name);
                go = child != null ? child.gameObject : Child(go, name);
            }
            return go;
        }
    }
}
