/*
 * Controls the end-of-run panel: the Yes button raises OnAgain, the No button raises OnLobby, and
 * write-only Score and HighestScore properties fill the two score labels. SetMode shows or hides
 * the best-score row. While alive it listens for App_Language_Switch and rewrites its tips and
 * button texts from the current language entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Util.Unity;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to SettlePage.Awake.
    /// </summary>
    [ObjectSystem]
    public class SettlePageAwakeSystem : AwakeSystem<SettlePage>
    {
        public override void Awake(SettlePage self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to SettlePage.Destroy.
    /// </summary>
    [ObjectSystem]
    public class SettlePageDestroySystem : DestroySystem<SettlePage>
    {
        public override void Destroy(SettlePage self)
        {
            self.Destroy();
        }
    }

    public class SettlePage : Component, INotificationListener
    {
        public Action OnAgain;
        public Action OnLobby;

        GameObject Go;

        public void Awake()
        {
            this.Go = GameObject.Find("Global/UI/GameCanvas/SettlePage");
            // Yes is the play-again button and No returns to the lobby; a click with no callback
            // set does nothing.
            this.Go.transform.Find("Image/Btns/Yes").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnAgain != null)
                {
                    this.OnAgain();
                }
            });
            this.Go.transform.Find("Image/Btns/No").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnLobby != null)
                {
                    this.OnLobby();
                }
            });

            NotificationManager.Regist(NotificationType.App_Language_Switch, this);
        }

        public void Destroy()
        {
            NotificationManager.UnRegist(NotificationType.App_Language_Switch, this);
        }

        public void Show() {GameObjectHelper.Active(this.Go);}

        public void Hide() {GameObjectHelper.Deactive(this.Go);}

        public void Handle(NotificationData data)
        {
            if (data.Type == NotificationType.App_Language_Switch)
            {
                this.Go.transform.Find("Image/TipsHighest").GetComponent<Text>().text = LanguageHelper.Current.GameCanvas.SettlePage.Tips_HighestScore;
                this.Go.transform.Find("Image/TipsScore").GetComponent<Text>().text = LanguageHelper.Current.GameCanvas.SettlePage.Tips_CurrentScore;
                this.Go.transform.Find("Image/Btns/No/Text").GetComponent<Text>().text = LanguageHelper.Current.GameCanvas.SettlePage.No_Text;
                this.Go.transform.Find("Image/Btns/Yes/Text").GetComponent<Text>().text = LanguageHelper.Current.GameCanvas.SettlePage.Yes_Text;
            }
        }

        /// <summary>
        /// Write-only: the value goes straight into the label text, and nothing keeps it to read
        /// back.
        /// </summary>
        public string Score
        {
            set {this.Go.transform.Find("Image/Score").GetComponent<Text>().text = value;}
        }

        public string HighestScore
        {
            set {this.Go.transform.Find("Image/Highest").GetComponent<Text>().text = value;}
        }

        /// <summary>
        /// Mode 1 shows the best-score tips and value and mode 2 hides both; any other value leaves
        /// their visibility unchanged.
        /// </summary>
        public void SetMode(int mode)
        {
            switch(mode)
            {
                case 1:
                    this.Go.transform.Find("Image/TipsHighest").gameObject.SetActive(true);
                    this.Go.transform.Find("Image/Highest").gameObject.SetActive(true);
                    break;
                    case 2:
                    this.Go.transform.Find("Image/TipsHighest").gameObject.SetActive(false);
                    this.Go.transform.Find("Image/Highest").gameObject.SetActive(false);
                    break;
            }
        }
    }
}
