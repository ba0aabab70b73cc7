/*
 * Lists every loaded language on the settings panel and reports the choice through OnSelected as a
 * SystemLanguage, with Unknown standing for the Back button. Each Show clones a hidden prototype
 * item once for every entry in LanguageHelper.Group.All, and Hide destroys those clones. While
 * alive it listens for App_Language_Switch and updates its title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Util.Unity;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to SettingPage.Awake.
    /// </summary>
    [ObjectSystem]
    public class SettingPageAwakeSystem : AwakeSystem<SettingPage>
    {
        public override void Awake(SettingPage self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to SettingPage.Destroy.
    /// </summary>
    [ObjectSystem]
    public class SettingPageDestroySystem : DestroySystem<SettingPage>
    {
        public override void Destroy(SettingPage self)
        {
            self.Destroy();
        }
    }

    public class SettingPage : Component, INotificationListener
    {
        public Action<SystemLanguage> OnSelected;

        GameObject Go;
        ScrollRect ScrollView;
        GameObject ItemProto;

        public void Awake()
        {
            this.Go = GameObject.Find("Global/UI/LobbyCanvas/SettingPage");
            this.Go.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnSelected != null)
                {
                    // Lobby reads Unknown as "go back without changing the language".
                    this.OnSelected(SystemLanguage.Unknown);
                }
            });
            this.ScrollView = this.Go.transform.Find("Scroll View").GetComponent<ScrollRect>();
            this.ItemProto = this.Go.transform.Find("ItemProto").gameObject;

            NotificationManager.Regist(NotificationType.App_Language_Switch, this);
        }

        public void Destroy()
        { 
            NotificationManager.UnRegist(NotificationType.App_Language_Switch, this);
        }

        public void Handle(NotificationData data)
        {
            if (data.Type == NotificationType.App_Language_Switch)
            {
                this.Go.transform.Find("Title").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.SettingPage.Title;
            }
        }

        public void Show() 
        {
            GameObjectHelper.Active(this.Go);

            // Needs LanguageHelper.Group, which Main loads before it creates the lobby.
            foreach (var lang in LanguageHelper.Group.All)
            {
                GameObject go = GameObject.Instantiate(this.ItemProto, this.ScrollView.content);

                // Items show Name, and the click handler later looks the entry up by that same
                // text.
                go.transform.Find("Text").GetComponent<Text>().text = lang.Name;
                GameObjectHelper.Active(go);

                ButtonHelper.OnClicked(go, (GameObject obj) =>
                {
                    string name = go.transform.Find("Text").GetComponent<Text>().text;
                    Log.Info("Selected: " + name);
                    if (this.OnSelected != null)
                    {
                        // Turns the clicked label back into an enum: with two entries that share a
                        // Name, Find returns the first, and its Type is parsed by FromString.
                        this.OnSelected(LanguageHelper.FromString(LanguageHelper.Group.All.Find(l => l.Name == name).Type));
                    }
                });
            }
        }

        public void Hide() 
        {
            // Destroying the clones is what stops the next Show from listing every language twice.
            TransformHelper.CleanChildren(this.ScrollView.content);
            GameObjectHelper.Deactive(this.Go);
        }
    }
}
