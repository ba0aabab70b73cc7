/*
 * Builds the four lobby pages and wires their callbacks into the navigation: home leads to mode or
 * settings, mode leads to the mission list or ends the lobby, mission leads back to mode or ends
 * the lobby, and settings returns to home. Leaving the lobby is signalled by notifying Lobby_End,
 * after GameData has been updated with the chosen mode, level or duration.
 */
using UnityEngine;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to Lobby.Awake.
    /// </summary>
    [ObjectSystem]
    public class LobbyAwakeSystem : AwakeSystem<Lobby>
    {
        public override void Awake(Lobby self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to Lobby.Destroy.
    /// </summary>
    [ObjectSystem]
    public class LobbyDestroySystem : DestroySystem<Lobby>
    {
        public override void Destroy(Lobby self)
        {
            self.Destroy();
        }
    }

    public class Lobby : Component, INotificationListener
    {
        HomePage PageHome;
        ModePage PageMode;
        MissionPage PageMission;
        SettingPage PageSetting;

        /// <summary>
        /// Handlers refer to PageMode, PageMission and PageSetting before those are created; this
        /// works because the lambdas read the fields only when a button is clicked. Every page
        /// starts hidden until Show is called.
        /// </summary>
        public void Awake()
        {
            this.PageHome = Game.Scene.AddComponent<HomePage>();
            this.PageHome.OnStart += () =>
            {
                AudioManager.PlaySound(AudioManager.SE_Button);

                this.PageHome.Hide();
                this.PageMode.Show();
            };
            this.PageHome.OnSetting = () =>
            {
                this.PageHome.Hide();
                this.PageSetting.Show();
            };
            this.PageHome.Hide();

            this.PageMode = Game.Scene.AddComponent<ModePage>();
            this.PageMode.OnModeSelected += (GameMode mode) =>
            {
                AudioManager.PlaySound(AudioManager.SE_Button);

                this.PageHome.Hide();
                this.PageMode.Hide();
                GameData.Mode = mode;
                // Mission mode needs a level choice first, so it opens the mission list instead of
                // ending the lobby.
                if (mode == GameMode.Mission)
                {
                    //显示关卡选择页面
                    this.PageMission.Show();
                }
                else
                {
                    if (mode == GameMode.Challenge)
                    {
                        // Challenge runs get a fixed 60 in GameData.Duration before the lobby
                        // ends; Normal mode leaves it unchanged.
                        GameData.Duration = 60;
                    }
                    NotificationManager.Notify(NotificationType.Lobby_End, null);
                }
            };
            this.PageMode.Hide();

            this.PageMission = Game.Scene.AddComponent<MissionPage>();
            this.PageMission.OnLevelSelected += (int level) =>
            {
                AudioManager.PlaySound(AudioManager.SE_Button);
                
                GameData.Level = level;
                this.PageMission.Hide();

                // MissionPage sends 0 for its Back button, so 0 returns to the mode page while
                // levels 1 and up end the lobby with that level stored.
                if (level > 0)
                {
                    NotificationManager.Notify(NotificationType.Lobby_End, null);
                    return;
                }
                this.PageMode.Show();
            };
            this.PageMission.Hide();

            this.PageSetting = Game.Scene.AddComponent<SettingPage>();
            this.PageSetting.OnSelected = (SystemLanguage lang) =>
            {
                // SettingPage sends Unknown for Back, which skips any change and just returns
                // home.
                if (lang != SystemLanguage.Unknown)
                {
                    // A selection is applied only when it differs from the language derived from
                    // the current entry; the choice is then saved on the player model and the
                    // App_Language_Switch notification makes each listening page reload its texts.
                    if (LanguageHelper.FromString(LanguageHelper.Current.Name) != lang)
                    {
                        LanguageHelper.Use(lang);

                        PlayerModel model = Main.Get().Self.GetComponent<PlayerModel>();
                        model.Language = LanguageHelper.ToString(lang);
                        PlayerModelHelper.Save(model);
                        
                        NotificationManager.Notify(NotificationType.App_Language_Switch, null);
                    }
                }
                this.PageSetting.Hide();
                this.PageHome.Show();
            };
            this.PageSetting.Hide();
        }

        public void Destroy()
        { }

        //进入/返回大厅的通知
		public void Handle(NotificationData data)
        {
        }

        /// <summary>
        /// Entering the lobby always lands on the home page and starts the background track before
        /// notifying Lobby_Start.
        /// </summary>
        public void Show() {this.PageHome.Show();this.PageMode.Hide();this.PageSetting.Hide();AudioManager.PlayAudio(AudioManager.BGM_InGame, 0);NotificationManager.Notify(NotificationType.Lobby_Start, null);}

        /// <summary>
        /// Only the home and mode pages are hidden here.
        /// </summary>
        public void Hide() {this.PageHome.Hide();this.PageMode.Hide();}
    }
}
