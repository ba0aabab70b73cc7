/*
 * Binds the in-game HUD under a fixed scene path. Awake caches the pause button and the score,
 * gold and time labels, and Update copies the local player's values into those labels every time
 * it is called. Show reveals the time label only in Challenge mode. The pause button forwards to
 * whatever OnPause callback is assigned at click time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Util.Unity;

namespace ETModel
{
    public class MainPage : Component
    {
        public Action OnPause;

        GameObject Go;
        Text ScoreVal;
        Text GoldVal;
        Text TimeVal;

        public void Awake()
        {
            this.Go = GameObject.Find("Global/UI/GameCanvas/MainPage");
            this.Go.transform.Find("Pause").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnPause != null)
                {
                    this.OnPause();
                }
            });
            this.ScoreVal = this.Go.transform.Find("Score/Val").GetComponent<Text>();
            this.GoldVal = this.Go.transform.Find("Gold/Val").GetComponent<Text>();
            this.TimeVal = this.Go.transform.Find("Time/Val").GetComponent<Text>();
        }

        public void Destroy()
        { }

        public void Update()
        {
            if (GameData.Mode == GameMode.Challenge)
            {
                // Duration is shown with two decimals, so 12.5 becomes "12.50". Outside Challenge
                // mode the time text is left unchanged, and Show hides its label.
                this.TimeVal.text = PlayerProxy.GetModel(Main.Get().Self).Duration.ToString("F2");
            }
            this.ScoreVal.text = PlayerProxy.GetModel(Main.Get().Self).Score.ToString();
            this.GoldVal.text = PlayerProxy.GetModel(Main.Get().Self).Gold.ToString();
        }

        public void Show() 
        {
            GameObjectHelper.Active(this.Go);
            if (GameData.Mode == GameMode.Challenge)
            {
                GameObjectHelper.Active(this.TimeVal.gameObject);
            }
            else
            {
                GameObjectHelper.Deactive(this.TimeVal.gameObject);
            }
        }

        public void Hide() {GameObjectHelper.Deactive(this.Go);}
    }
}
