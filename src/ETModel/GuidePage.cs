/*
 * Drives the guide panel found at a fixed scene path. Awake binds the panel's Play button to
 * whatever OnPlay callback is set when it is clicked, and subscribes to language-switch
 * notifications; Destroy unsubscribes. Show and Hide toggle the panel, and Handle rewrites the two
 * tip texts from the current language table when a switch arrives.
 */
using System;
using UnityEngine;
using Util.Unity;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ETModel
{
    [ObjectSystem]
    public class GuidePageAwakeSystem : AwakeSystem<GuidePage>
    {
        public override void Awake(GuidePage self)
        {
            self.Awake();
        }
    }

    [ObjectSystem]
    public class GuidePageDestroySystem : DestroySystem<GuidePage>
    {
        public override void Destroy(GuidePage self)
        {
            self.Destroy();
        }
    }

    public class GuidePage : Component, INotificationListener
    {
        public Action OnPlay;

        private GameObject Go;

        public void Awake()
        {
            // GameObject.Find returns null when the path is missing, and every later member
            // dereferences Go, so the panel must exist in the scene before this component is
            // added.
            this.Go = GameObject.Find("Global/UI/GameCanvas/GuidePage");
        
            this.Go.transform.Find("Play").GetComponent<Button>().onClick.AddListener(() =>
            {
                // OnPlay is read on each click, so it can be assigned or replaced after Awake;
                // while it is null a click does nothing.
                if (this.OnPlay != null)
                {
                    OnPlay();
                }
            });

            NotificationManager.Regist(NotificationType.App_Language_Switch, this);
        }

        public void Destroy()
        {
            NotificationManager.UnRegist(NotificationType.App_Language_Switch, this);
        }

        public void Show()
        {
            GameObjectHelper.Active(Go);
        }

        public void Hide()
        {
            GameObjectHelper.Deactive(Go);
        }

        public void Handle(NotificationData data)
        {
            if (data.Type == NotificationType.App_Language_Switch)
            {
                // The tips are only rewritten here, on a language switch, and not in Awake.
                this.Go.transform.Find("Tips1").GetComponent<Text>().text = LanguageHelper.Current.GameCanvas.GuidePage.Tips1;
                this.Go.transform.Find("Tips2").GetComponent<Text>().text = LanguageHelper.Current.GameCanvas.GuidePage.Tips2;
            }
        }
    }
}
