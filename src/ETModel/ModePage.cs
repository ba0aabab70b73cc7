/*
 * Drives the mode selection panel: its Normal, Challenge and Mission buttons report a GameMode
 * through OnModeSelected. Show refreshes the best scores for Normal and Challenge from the local
 * player's model on every opening. While alive it listens for App_Language_Switch and rewrites the
 * button and tips texts from the current language entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Util.Unity;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to ModePage.Awake.
    /// </summary>
    [ObjectSystem]
    public class ModePageAwakeSystem : AwakeSystem<ModePage>
    {
        public override void Awake(ModePage self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to ModePage.Destroy.
    /// </summary>
    [ObjectSystem]
    public class ModePageDestroySystem : DestroySystem<ModePage>
    {
        public override void Destroy(ModePage self)
        {
            self.Destroy();
        }
    }

    public class ModePage : Component, INotificationListener
    {
        public Action<GameMode> OnModeSelected;

        GameObject Go;

        /// <summary>
        /// All three buttons funnel through SelectMode, so the null check on the callback sits in
        /// one place.
        /// </summary>
        public void Awake()
        {
            this.Go = GameObject.Find("Global/UI/LobbyCanvas/ModePage");
            this.Go.transform.Find("Normal").GetComponent<Button>().onClick.AddListener(() =>
            {
                this.SelectMode(GameMode.Normal);
            });
            this.Go.transform.Find("Challenge").GetComponent<Button>().onClick.AddListener(() =>
            {
                this.SelectMode(GameMode.Challenge);
            });
            this.Go.transform.Find("Mission").GetComponent<Button>().onClick.AddListener(() =>
            {
                this.SelectMode(GameMode.Mission);
            });

            NotificationManager.Regist(NotificationType.App_Language_Switch, this);
        }

        public void Destroy()
        { 
            NotificationManager.UnRegist(NotificationType.App_Language_Switch, this);
        }

        /// <summary>
        /// Scores are read each time the page opens, so a new best from the last run shows up here;
        /// Main.Get().Self must already exist.
        /// </summary>
        public void Show()
        {
            var t1 = this.Go.transform.Find("Normal/Highest").GetComponent<Text>();
            var highest1 = PlayerProxy.GetModel(Main.Get().Self).HighestScore_Normal;
            t1.text = highest1.ToString();
            // A best score of 0 or less hides the label, so a mode never played shows no number.
            t1.gameObject.SetActive(highest1 > 0);

            var t2 = this.Go.transform.Find("Challenge/Highest").GetComponent<Text>();
            var highest2 = PlayerProxy.GetModel(Main.Get().Self).HighestScore_Challenge;
            t2.text = highest2.ToString();
            t2.gameObject.SetActive(highest2 > 0);

            // The panel is activated only after both score labels are set.
            GameObjectHelper.Active(this.Go);
        }

        public void Hide() {GameObjectHelper.Deactive(this.Go);}

        void SelectMode(GameMode mode)
        {
            if (this.OnModeSelected != null)
            {
                this.OnModeSelected(mode);
            }
        }

        /// <summary>
        /// Only the Normal, Challenge and Mission texts and the two highest-score tips are
        /// replaced; Mission has no tips label here.
        /// </summary>
        public void Handle(NotificationData data)
        {
            if (data.Type == NotificationType.App_Language_Switch)
            {
                this.Go.transform.Find("Normal/Text").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.ModePage.Normal.Text;
                this.Go.transform.Find("Normal/HighestTips").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.ModePage.Normal.HighestTips;
                this.Go.transform.Find("Challenge/Text").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.ModePage.Challenge.Text;
                this.Go.transform.Find("Challenge/HighestTips").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.ModePage.Challenge.HighestTips;
                this.Go.transform.Find("Mission/Text").GetComponent<Text>().text = LanguageHelper.Current.LobbyCanvas.ModePage.Mission.Text;
            }
        }
    }
}
