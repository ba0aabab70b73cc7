/*
 * Shows the mission list and reports the player's choice through OnLevelSelected as an int. Each
 * Show clones a hidden prototype item once for every level 1 to 20 into the scroll view, and Hide
 * destroys those clones, so the list is rebuilt on every opening. The Back button reports 0, which
 * Lobby treats as a return to the mode page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Util.Unity;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to MissionPage.Awake.
    /// </summary>
    [ObjectSystem]
    public class MissionPageAwakeSystem : AwakeSystem<MissionPage>
    {
        public override void Awake(MissionPage self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to MissionPage.Destroy.
    /// </summary>
    [ObjectSystem]
    public class MissionPageDestroySystem : DestroySystem<MissionPage>
    {
        public override void Destroy(MissionPage self)
        {
            self.Destroy();
        }
    }

    public class MissionPage : Component
    {
        public Action<int> OnLevelSelected;

        GameObject Go;
        ScrollRect ScrollView;
        GameObject ItemProto;

        public void Awake()
        {
            this.Go = GameObject.Find("Global/UI/LobbyCanvas/MissionPage");
            this.Go.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnLevelSelected != null)
                {
                    this.OnLevelSelected(0);
                }
            });
            // The prototype stays inactive; only its clones are switched on.
            this.ItemProto = this.Go.transform.Find("ItemProto").gameObject;

            this.ScrollView = this.Go.transform.Find("Scroll View").GetComponent<ScrollRect>();
        }

        public void Destroy()
        { }

        public void Show() 
        {
            GameObjectHelper.Active(this.Go);

            // Creates exactly 20 items, labelled with i+1, so the labels run from 1 to 20.
            for (int i = 0; i < 20; i++)
            {
                GameObject go = GameObject.Instantiate(this.ItemProto, this.ScrollView.content);

                go.transform.Find("Text").GetComponent<Text>().text = (i+1).ToString();
                GameObjectHelper.Active(go);

                // Each handler captures its own go from this iteration and parses the level back
                // from the label, so clicking the item labelled "7" reports 7.
                ButtonHelper.OnClicked(go, (GameObject obj) =>
                {
                    string text = go.transform.Find("Text").GetComponent<Text>().text;
                    Log.Info("Selected: " + text);
                    if (this.OnLevelSelected != null)
                    {
                        this.OnLevelSelected(int.Parse(text));
                    }
                });
            }
            //刷新geometry的size
            this.ScrollView.content.GetComponent<ContentSizeFitter>().enabled = false; 
            this.ScrollView.content.GetComponent<ContentSizeFitter>().enabled = true;
        }

        public void Hide() 
        {
            // Clearing the clones here is what stops the next Show from adding a second set of 20.
            TransformHelper.CleanChildren(this.ScrollView.content);
            GameObjectHelper.Deactive(this.Go);
        }
    }
}
