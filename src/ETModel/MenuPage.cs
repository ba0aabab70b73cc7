/*
 * Controls the in-game menu panel at a fixed scene path, turning its Play and Lobby button clicks
 * into the OnPlay and OnLobby callbacks; a click with no callback set does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Util.Unity;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to MenuPage.Awake.
    /// </summary>
    [ObjectSystem]
    public class MenuPageAwakeSystem : AwakeSystem<MenuPage>
    {
        public override void Awake(MenuPage self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to MenuPage.Destroy.
    /// </summary>
    [ObjectSystem]
    public class MenuPageDestroySystem : DestroySystem<MenuPage>
    {
        public override void Destroy(MenuPage self)
        {
            self.Destroy();
        }
    }

    public class MenuPage : Component
    {
        public Action OnPlay;
        public Action OnLobby;

        GameObject Go;

        public void Awake()
        {
            // Resolves the panel once; Show and Hide toggle this same object.
            this.Go = GameObject.Find("Global/UI/GameCanvas/MenuPage");
            this.Go.transform.Find("Play").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnPlay != null)
                {
                    this.OnPlay();
                }
            });
            this.Go.transform.Find("Lobby").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnLobby != null)
                {
                    this.OnLobby();
                }
            });
        }

        /// <summary>
        /// Registers nothing, so there is nothing to release.
        /// </summary>
        public void Destroy()
        { }

        public void Show() {GameObjectHelper.Active(this.Go);}

        public void Hide() {GameObjectHelper.Deactive(this.Go);}
    }
}
