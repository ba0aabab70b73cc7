/*
 * Runs a play session. Awake creates the pages, touch sensor, level builder and level sensor,
 * wires their callbacks to the player, and subscribes to start and stop notifications. Game_Start
 * leads to Start, which configures the builder from GameData and starts the player's sensor,
 * tracker and, depending on mode, the timer or the level sensor; Update then requests more terrain
 * while the player is near the control line. Death, time-out and level completion open the
 * continue page, whose Yes and No callbacks are rebound each time to revive, advance, settle or
 * return to the lobby. GameData.IsRunning gates Update and touches.
 */
using UnityEngine;
using ETModel;
using Util.Unity;

namespace IxvaTra
{
	[ObjectSystem]
	public class GameHubAwakeSystem : AwakeSystem<GameHub>
	{
		public override void Awake(GameHub self)
		{
			self.Awake();
		}
	}

	[ObjectSystem]
	public class GameHubDestroySystem : DestroySystem<GameHub>
	{
		public override void Destroy(GameHub self)
		{
			self.Destroy();
		}
	}

	[ObjectSystem]
	public class GameHubUpdateSystem : UpdateSystem<GameHub>
	{
		public override void Update(GameHub self)
		{
			self.Update();
		}
	}

	public class GameHub : Component, INotificationListener
	{
		private MainPage        PageMain;
		private MenuPage        PageMenu;
		private ContinuePage    PageContinue;
		private GuidePage       PageGuide;
		private SettlePage      PageSettle;

		private TouchSensor     Sensor;

		private LevelBuilder         Builder;
		private LevelSensor          LevelSensor;
		private Transform            StartPoint;

		private Player          Self;

		/// <summary>
		/// Start overwrites this from GameData.Level. In Mission mode, the next-level Yes handler
		/// increments it and writes it back to GameData.Level.
		/// </summary>
		private int             CurrentLevel = 1;
		/// <summary>
		/// Holds the score at death, so OnYes can restore it after Start has zeroed the model's
		/// score.
		/// </summary>
		private long            LastScore;
		/// <summary>
		/// Set to the current score on each non-gold touch. On death in Normal or Challenge mode it
		/// is copied into that mode's saved best and then reset to 0.
		/// </summary>
		private long            HighestScore;
		/// <summary>
		/// Cleared on Game_Start and on Again, and set after a Yes choice in ads mode; while it is
		/// set and ads are configured, the death page disables Yes.
		/// </summary>
		private bool            HasReborn;

		public void Awake()
		{
			this.Self                = Main.Get().Self;

			// All pages are added to Game.Scene and hidden at the end of Awake. The continue and
			// settle pages get their callbacks later, when they are shown.
			this.PageMain            = Game.Scene.AddComponent<MainPage>();
			this.PageMain.OnPause    = () => {

				AudioManager.PlaySound(AudioManager.SE_Button);

				this.PageMenu.Show();
				// Clearing IsRunning stops Update from spawning and OnTouch from scoring while the
				// menu is open.
				GameData.IsRunning = false;

				NotificationManager.Notify(NotificationType.Game_Pause);
			};

			this.PageMenu = Game.Scene.AddComponent<MenuPage>();
			this.PageMenu.OnPlay = () => {
				AudioManager.PlaySound(AudioManager.SE_Button);

				this.PageMenu.Hide();
				GameData.IsRunning = true;

				NotificationManager.Notify(NotificationType.Game_Resume);
			};

			// Lobby goes through OnNo, which stops the sensors and posts Game_Stop; Stop runs when
			// this component's Handle receives that notification.
			this.PageMenu.OnLobby = () => {
				AudioManager.PlaySound(AudioManager.SE_Button);

				this.PageMenu.Hide();

				this.PageMenu.Hide();
				OnNo();
			};

			this.PageContinue        = Game.Scene.AddComponent<ContinuePage>();

			this.PageGuide           = Game.Scene.AddComponent<GuidePage>();

			this.PageSettle          = Game.Scene.AddComponent<SettlePage>();

			this.PageGuide.Hide();
			this.PageMain.Hide();
			this.PageMenu.Hide();
			this.PageContinue.Hide();
			this.PageSettle.Hide();

			// 触屏事件
			this.Sensor              = Game.Scene.AddComponent<TouchSensor>();
			this.Sensor.OnTouch      = this.OnTouch;

			// 倒计时时间到
			this.Self.GetTimer().OnTimeUp = () =>
			{
				Log.Info("Time is up!");
				this.OnPlayerDead();
			};

			this.StartPoint = GameObject.Find("GameRoot/StartPoint").transform;

			// 通过名字在场景中查找Model对象并赋值给玩家模型
			var model                   = GameObject.Find("GameRoot/Advencer");
			// The scene object GameRoot/Advencer becomes the player model and also the target of
			// the sensor and the tracker, so all three act on the same object.
			this.Self.GetModel().Obj    = model;
			// 配置玩家触碰传感器
			this.Self.GetSensor().Target = model;

			this.Self.GetSensor().OnDead = () =>
			{
				Log.Info("Player Dead!");
				this.OnPlayerDead();
			};

			this.Self.GetTracker().Target = model;

			this.Builder                 = Game.Scene.AddComponent<LevelBuilder>();

			this.LevelSensor             = Game.Scene.AddComponent<LevelSensor>();
			this.LevelSensor.OnFinish    = () =>
			{
				Log.Debug("Level Finish!");
				GameData.IsRunning = false;
				this.OnGoToNextLevel();
			};

			// 注册事件
			NotificationManager.Regist(NotificationType.Game_Start, this);
			NotificationManager.Regist(NotificationType.Game_Stop, this);
		}

		public void Destroy()
		{
			NotificationManager.UnRegist(NotificationType.Game_Start, this);
			NotificationManager.UnRegist(NotificationType.Game_Stop, this);
		}

		public void Update()
		{
			if (!GameData.IsRunning) { return; }

			// The builder and model are checked on every call because Obj may not be assigned yet;
			// the distance check below dereferences it.
			if (this.Builder == null ||
				this.Self == null ||
				this.Self.GetModel() == null ||
				this.Self.GetModel().Obj == null)
			{
				return;
			}

			// Terrain is requested only while the player is within 7 units vertically of the
			// control line, which Build repositions after each piece. For example, player y -20
			// and line y -25 give 5, so spawning proceeds.
			if (Mathf.Abs((this.Builder.ControlLinePos - this.Self.GetModel().Obj.transform.position).y) < 7)
			{
				// Spawning is skipped when TryDetect reports a detection, and in Mission mode once
				// the builder reports that the level's quota is used up.
				if(!this.Self.GetSensor().TryDetect())
				{
					if (GameData.Mode == GameMode.Mission && this.Builder.HasEnd()) { return; }

					this.Builder.Spawn();
				}
			}
		}

		/// <summary>
		/// 游戏状态变化通知
		/// </summary>
		public void Handle(NotificationData data)
		{
			// Game_Start resets HasReborn so a new session can revive again; Game_Stop only stops
			// play.
			if(NotificationType.Game_Start == data.Type)            { this.HasReborn = false; this.Start(); }
			else if(NotificationType.Game_Stop == data.Type)        { this.Stop(); }
		}

		/// <summary>
		/// 显示
		/// </summary>
		public void Show()
		{
			this.PageMain.Show();
			this.PageMenu.Hide();
			this.PageContinue.Hide();

			// Start is not called directly; it runs when Handle receives this Game_Start.
			NotificationManager.Notify(NotificationType.Game_Start);
		}
		/// <summary>
		/// 隐藏
		/// </summary>
		public void Hide()
		{
			this.PageMain.Hide();
			this.PageMenu.Hide();
			this.PageContinue.Hide();

			GameObjectHelper.Deactive(this.Self.GetModel().Obj);
		}

		/// <summary>
		/// 开始游戏
		/// </summary>
		public void Start()
		{
			// Mode and level must reach the builder before Spawn, because SetLevel computes the
			// quota that Spawn draws against.
			this.CurrentLevel = GameData.Level;
			this.Builder.SetMode(GameData.Mode);
			this.Builder.SetLevel(CurrentLevel);
			this.Builder.Spawn();

			{
				this.Self.GetModel().LocalPosition    = this.StartPoint.localPosition;
				this.Self.GetModel().LocalRotation    = this.StartPoint.localRotation;
				this.Self.GetModel().Physicable       = true;
				this.Self.GetModel().Score            = 0;
			}

			this.Self.GetSensor().Start();
			this.Self.GetTracker().SetMode(GameData.Mode);
			this.Self.GetTracker().Start();

			if (GameData.Mode == GameMode.Challenge)
			{
				this.Self.GetModel().Duration = GameData.Duration;
				this.Self.GetTimer().Start();
			}

			if (GameData.Mode == GameMode.Mission)
			{
				this.LevelSensor.Start();
			}

			GameObjectHelper.Active(this.Self.GetModel().Obj);

			AudioManager.PlayAudio(AudioManager.BGM_Title);

			GameData.IsRunning = true;

			// Until PassGuide is set, the guide page is shown and OnTouch ignores touches.
			// Pressing Play saves PassGuide, so later starts skip the guide.
			if (!this.Self.GetModel().PassGuide)
			{
				this.PageGuide.OnPlay = () =>
				{
					this.PageGuide.Hide();
					this.Self.GetModel().PassGuide = true;
					PlayerModelHelper.Save(this.Self.GetModel());
				};
				this.PageGuide.Show();
			}
		}

		/// <summary>
		/// 停止游戏(只是停止游戏对象活动，并没卸载)
		/// </summary>
		public void Stop()
		{
			// 玩家重置
			{
				this.Self.GetModel().Physicable    = false;
			}

			this.Self.GetSensor().Stop();
			this.Self.GetTracker().Stop();

			this.Self.GetTimer().Stop();

			this.LevelSensor.Stop();

			// Stop also destroys the built terrain and resets the builder's stacking index, so a
			// following Start rebuilds from the start point.
			this.Builder.Clear();

			GameObjectHelper.Deactive(this.Self.GetModel().Obj);

			GameData.IsRunning = false;
		}

		/// <summary>
		/// 触屏事件
		/// </summary>
		private void OnTouch(GameObject go)
		{
			if (!GameData.IsRunning) { return; }

			if (!this.Self.GetModel().PassGuide) { return; }

			if (go != null)
			{
				AudioManager.PlaySound(AudioManager.SE_Bound);

				// A touched object whose name contains this text adds one gold and saves the
				// model; any other touched object adds 5 score. In both cases the object is
				// destroyed.
				if (go.ToString().Contains("Atlas_1_05_001"))
				{
					this.Self.GetModel().Gold += 1;

					PlayerModelHelper.Save(this.Self.GetModel());

					NotificationManager.Notify(NotificationType.Player_Change_Gold);
				}
				else
				{
					// 增加积分
					this.Self.GetModel().Score += 5;

					// 记录最高积分
					this.HighestScore = this.Self.GetModel().Score;

					NotificationManager.Notify(NotificationType.Player_Change_Score);
				}

				GameObjectHelper.Destroy(go);
			}
		}

		/// <summary>
		/// 获取复活花费
		/// </summary>
		/// <returns></returns>
		private long GetCost()
		{
			// The cost rises by 10 for each revive paid with gold: 10 for the first, 20 for the
			// second, 30 for the third.
			return (GameData.RebornNumWithGold + 1) * 10;
		}

		/// <summary>
		/// 是否可以复活
		/// </summary>
		/// <returns></returns>
		private bool IsRebornable()
		{
			var adsIsReady = AdsManager.LongVideoHasReady();
			var rebornable = false;

			{
				rebornable = this.Self.GetModel().Gold >= GetCost();
			}

			Debug.Log(string.Format("adsIsReady: {0}, rebornable: {1}, Current: {2}, Max: {3}, Cost: {4}", adsIsReady, rebornable, GameData.RebornedNum, GameData.Max, GetCost()));

			return adsIsReady && rebornable;
		}

		/// <summary>
		/// 玩家挂了
		/// </summary>
		private void OnPlayerDead()
		{
			// The score is captured first so that a revive can restore it.
			this.LastScore = this.Self.GetModel().Score;

			GameData.IsRunning = false;

			if (GameData.Mode == GameMode.Challenge)
			{
				this.Self.GetTimer().Stop();
			}

			AudioManager.StopAudio();
			AudioManager.PlaySound(AudioManager.SE_Gameover);

			this.Self.GetComponent<PlayerTracker>().Stop();

			// 记录死亡次数
			GameData.DeadNum++;

			// Best scores are saved only in Normal and Challenge modes.
			if(GameData.Mode == GameMode.Normal || GameData.Mode == GameMode.Challenge)
			{
				if (GameData.Mode == GameMode.Normal && this.Self.GetModel().HighestScore_Normal < this.HighestScore)                   { this.Self.GetModel().HighestScore_Normal = this.HighestScore; }
				if (GameData.Mode == GameMode.Challenge && this.Self.GetModel().HighestScore_Challenge < this.HighestScore)             { this.Self.GetModel().HighestScore_Challenge = this.HighestScore; }

				PlayerModelHelper.Save(this.Self.GetModel());

				this.HighestScore = 0;
			}

			this.PageContinue.Show();

			// There are three setups. With ads configured and no revive used, a ready long video
			// offers a free revive (mode 1); otherwise a gold revive (mode 2) is offered, enabled
			// only if gold covers the cost. In ads mode after a revive, Yes is disabled. Without
			// ads, a gold revive is offered, enabled only when affordable.
			if (Main.Get().Config.Ads)
			{
				if (!HasReborn)
				{
					if (AdsManager.LongVideoHasReady())
					{
						this.PageContinue.SetMode(1);
						this.PageContinue.Title = LanguageHelper.Current.GameCanvas.ContinuePage.Title_Continue;
						this.PageContinue.Tips = LanguageHelper.Current.GameCanvas.ContinuePage.Tips_Ads;

						this.PageContinue.Yesable = true;
						this.PageContinue.Noable = true;
						this.PageContinue.SetYesInteractable(true);
					}
					else
					{
						this.PageContinue.SetMode(2);

						var cost = GetCost();

						var isEnough = this.Self.GetModel().Gold >= cost;

						this.PageContinue.Title = !isEnough ? LanguageHelper.Current.GameCanvas.ContinuePage.Title_GameOver : LanguageHelper.Current.GameCanvas.ContinuePage.Title_Continue;
						// The {cost} placeholder is replaced with the number, for example 20 after
						// one gold revive.
						this.PageContinue.Tips = !isEnough ? LanguageHelper.Current.GameCanvas.ContinuePage.Tips_NotEnough.Replace("{cost}", cost.ToString()) : LanguageHelper.Current.GameCanvas.ContinuePage.Tips_Cost.Replace("{cost}", cost.ToString());

						this.PageContinue.SetValue(cost);

						this.PageContinue.Yesable = true;
						this.PageContinue.Noable = true;
						this.PageContinue.SetYesInteractable(isEnough);
					}
				}
				else
				{
					this.PageContinue.Title = LanguageHelper.Current.GameCanvas.ContinuePage.Title_GameOver;
					this.PageContinue.Tips = "\nGame Over!";
					this.PageContinue.Yesable = true;
					this.PageContinue.Noable = true;
					this.PageContinue.SetYesInteractable(false);
				}
			}
			else
			{
				var cost = GetCost();

				var isEnough = this.Self.GetModel().Gold >= cost;

				this.PageContinue.Title = !isEnough ? LanguageHelper.Current.GameCanvas.ContinuePage.Title_GameOver : LanguageHelper.Current.GameCanvas.ContinuePage.Title_Continue;
				this.PageContinue.Tips = !isEnough ? LanguageHelper.Current.GameCanvas.ContinuePage.Tips_NotEnough.Replace("{cost}", cost.ToString()) : LanguageHelper.Current.GameCanvas.ContinuePage.Tips_Cost.Replace("{cost}", cost.ToString());
				this.PageContinue.SetValue(cost);

				this.PageContinue.SetMode(2);

				this.PageContinue.Yesable = true;
				this.PageContinue.Noable = true;
				this.PageContinue.SetYesInteractable(isEnough);
			}

			// OnYes and OnNo are reassigned on each death, replacing any next-level handlers that
			// OnGoToNextLevel set.
			this.PageContinue.OnYes = () =>
			{
				AudioManager.PlaySound(AudioManager.SE_Button);

				this.PageContinue.Hide();
				
				if (Main.Get().Config.Ads)
				{
					if (AdsManager.LongVideoHasReady())
					{
						// The revive runs as the video's completion callback, while RebornedNum is
						// counted at once.
						AdsManager.PlayLongVideo(this.OnYes);
						GameData.RebornedNum++;
					}
					else if (this.Self.GetModel().Gold >= GetCost())
					{
						var cost       = GetCost();

						this.Self.GetModel().Gold -= cost;
						PlayerModelHelper.Save(this.Self.GetModel());

						this.OnYes();

						GameData.RebornedNum++;
						GameData.RebornNumWithGold++;
					}
					else
					{
						// The video was ready at death but no longer is, and the gold is short.
						this.Settle();
					}

					// Set in every ads-mode branch, including the fallback to Settle, so a later
					// death in ads mode offers no revive.
					this.HasReborn = true;
				}
				else
				{
					Log.Debug("Check");

					// Yes was enabled only when gold covered the cost at death; the gold is
					// deducted here without a second check.
					var cost                  = GetCost();

					this.Self.GetModel().Gold -= cost;
					PlayerModelHelper.Save(this.Self.GetModel());

					this.OnYes();

					GameData.RebornedNum++;
					GameData.RebornNumWithGold++;
				}
			};

			this.PageContinue.OnNo = () =>
			{
				AudioManager.PlaySound(AudioManager.SE_Button);

				this.PageContinue.Hide();

				if (Main.Get().Config.Ads)
				{
					Log.Info(string.Format("this.DeadNum={0}", GameData.DeadNum));

					// Every third death in ads mode may show an ad before settling. A roll of 0–99
					// below 60 (60 of the 100 values) picks the interstitial, and any other roll
					// picks the short video; if the chosen ad is not ready, the game settles at
					// once. For example, DeadNum 6 with roll 72 tries the short video.
					if (GameData.DeadNum != 0 && GameData.DeadNum % 3 == 0)
					{
						int percent = UnityEngine.Random.Range(0, 100);
						Log.Info(string.Format("percent={0}", percent));
						if (percent < 60)
						{
							if (AdsManager.InterstitialHasReady())
							{
								AdsManager.PlayInterstitial(this.Settle);
							}
							else
							{
								this.Settle();
							}
						}
						else
						{
							if (AdsManager.ShortVideoHasReady())
							{
								// After the short video the game settles, as after the
								// interstitial.
								AdsManager.PlayShortVideo(this.Settle);
							}
							else
							{
								this.Settle();
							}
						}
					}
					else
					{
						this.Settle();
					}
				}
				else
				{
					this.Settle();
				}
			};
		}

		/// <summary>
		/// Continue游戏
		/// 继续当前Level
		/// </summary>
		private void OnYes()
		{
			Log.Debug("OnYes");

			// Continuing is a full Stop then Start, so the terrain is rebuilt for GameData's
			// current level and the player returns to StartPoint.
			this.Stop();
			this.Start();

			this.Self.GetTracker().Reset();

			// 复活后保存之前的分数
			this.Self.GetModel().Score = this.LastScore;

			NotificationManager.Notify(NotificationType.Game_Continue);
		}

		/// <summary>
		/// 返回Menu界面
		/// </summary>
		private void OnNo()
		{
			Log.Debug("OnNo");

			// Resets the level and posts Game_Stop; the pages are not hidden here.
			this.CurrentLevel = 0;

			this.Self.GetSensor().Stop();
			this.LevelSensor.Stop();
			this.Self.GetTracker().Reset();

			NotificationManager.Notify(NotificationType.Game_Stop);
		}

		/// <summary>
		/// 进入下个关卡
		/// </summary>
		private void OnGoToNextLevel()
		{
			this.PageContinue.SetMode(3);

			this.PageContinue.Title = LanguageHelper.Current.GameCanvas.ContinuePage.Title_Continue;
			this.PageContinue.Tips  = string.Empty;

			this.PageContinue.Show();

			this.PageContinue.Yesable = true;
			this.PageContinue.Noable = true;
			this.PageContinue.SetYesInteractable(true);

			this.PageContinue.OnYes = () =>
			{
				AudioManager.PlaySound(AudioManager.SE_Button);

				this.PageContinue.Hide();

				// 如果当前level已经通过，则保存下一level
				if (GameData.Mode == GameMode.Mission && this.LevelSensor.HasFinish())
				{
					// Reached only in Mission mode when the level sensor reports completion;
					// otherwise Yes replays the same level through OnYes.
					this.CurrentLevel++;
					GameData.Level = this.CurrentLevel;
				}

				this.OnYes();
			};

			this.PageContinue.OnNo = () =>
			{
				AudioManager.PlaySound(AudioManager.SE_Button);

				this.PageContinue.Hide();

				Settle();
			};
		}

		private void Settle()
		{
			this.PageSettle.Show();
			this.PageSettle.SetMode(GameData.Mode == GameMode.Mission? 2:1);

			// Again restarts through OnYes and then zeroes both the model score and LastScore,
			// because OnYes restored the previous score.
			this.PageSettle.OnAgain = () => {

				AudioManager.PlaySound(AudioManager.SE_Button);

				this.HasReborn = false;
				this.OnYes();

				this.Self.GetModel().Score = 0;
				this.LastScore             = 0;

				this.PageSettle.Hide();
			};

			this.PageSettle.OnLobby = () => {
				AudioManager.PlaySound(AudioManager.SE_Button);

				this.OnNo();
				this.PageSettle.Hide();
			};

			this.PageSettle.Score = this.Self.GetModel().Score.ToString();
			// The best shown is the Challenge record in Challenge mode and the Normal record in
			// any other mode, including Mission.
			this.PageSettle.HighestScore = (GameData.Mode == GameMode.Challenge ? this.Self.GetModel().HighestScore_Challenge : this.Self.GetModel().HighestScore_Normal).ToString();
		}
	}
}
