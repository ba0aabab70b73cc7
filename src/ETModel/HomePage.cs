/*
 * Drives the lobby home screen found at a fixed scene path, turning its Start and Setting button
 * clicks into the OnStart and OnSetting callbacks that Lobby assigns. While alive it listens for
 * App_Language_Switch and rewrites its title and tips text from the current language entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Util.Unity;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to HomePage.Awake.
    /// </summary>
    [ObjectSystem]
    public class HomePageAwakeSystem : AwakeSystem<HomePage>
    {
        public override void Awake(HomePage self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to HomePage.Destroy, which unregisters
    /// the listener.
    /// </summary>
    [ObjectSystem]
    public class HomePageDestroySystem : DestroySystem<HomePage>
    {
        public override void Destroy(HomePage self)
        {
            self.Destroy();
        }
    }

    public class HomePage : Component, INotificationListener
    {
        public Action OnStart;
        public Action OnSetting;

        GameObject Go;

        /// <summary>
        /// The button listeners read the callback fields when clicked, so callbacks assigned after
        /// Awake still take effect, and a click with no callback set does nothing.
        /// </summary>
        public void Awake()
        {
            this.Go = GameObject.Find("Global/UI/LobbyCanvas/HomePage");
            this.Go.transform.Find("Start").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnStart != null)
                {
                    this.OnStart();
                }
            });

            this.Go.transform.Find("Setting").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnSetting != null)
                {
                    this.OnSetting();
                }
            });
            // Registered here and removed in Destroy so a destroyed page no longer receives
            // language notifications.
            NotificationManager.Regist(NotificationType.App_Language_Switch, this);
        }

        public void Destroy()
        { 
            NotificationManager.UnRegist(NotificationType.App_Language_Switch, this);
        }

        public void Show() {GameObjectHelper.Active(this.Go);}

        public void Hide() {GameObjectHelper.Deactive(this.Go);}

        /// <summary>
        /// Ignores every other notification type; LanguageHelper.Current must already resolve to a
        /// loaded entry, or the property chain fails.
        /// </summary>
        public void Handle(NotificationData data)
        {
            if (data.Type == NotificationType.App_Language_Switch)
            {
                this.Go.transform.Find("Title").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.HomePage.Title;
                this.Go.transform.Find("Tips").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.HomePage.Tips;
            }
        }
    }
}
