/*
 * Acts as the app's root component: a static instance reachable through Get, which loads
 * AppConfig.txt and then Language.txt from streaming assets and, after a short timer, builds the
 * local player, picks and saves the UI language, and creates the lobby, game hub and ads handler.
 * It then routes app-level notifications to swap between the lobby and the hub, and while ads are
 * enabled it keeps a bottom banner going.
 */
using UnityEngine;
using IxvaTra;
using Util.Unity;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ETModel
{
	public class Main : Component , INotificationListener
	{
		/// <summary>
		/// Set at the start of Awake; Config, Self, Hall, Hub and Ads remain null until their loads
		/// finish.
		/// </summary>
		static Main Inst;

		public IxvaTra.AppConfig Config
		{
			get;
			private set;
		}

		public Player Self
		{
			get;
			private set;
		}

		public Lobby Hall
		{
			get;
			private set;
		}

		public GameHub Hub
		{
			get;
			private set;
		}

		public AdsHandler Ads
		{
			get;
			private set;
		}

		public static Main Get()
		{
			return Inst;
		}

		public void Awake()
		{
			UnityEngine.Application.targetFrameRate = 60;

			// Assigned before any loading so that code running during startup can already reach
			// Main.Get().
			Inst = this;

			GameAgent.Init (true);

			Log.Debug ( Util.Unity.Application.StreamingAssetsFilePath () + "AppConfig.txt");
			WWWHelper.WWWToDo (Util.Unity.Application.StreamingAssetsFilePath () + "AppConfig.txt", 
				delegate(WWW www, object obj) {
					// Config is set only when the first file arrives; readers such as GameData.Max
					// and PlayBanner depend on it.
					Config = JsonHelper.FromJson<AppConfig>(www.text);
					Log.Debug(Config.Ads.ToString());

					WWWHelper.WWWToDo(Util.Unity.Application.StreamingAssetsFilePath() + "Language.txt", 
						delegate(WWW www2, object obj2){
							string timerId = "Main_DelayToInit";
							UnityTimerManager.Get(timerId).Wait(0.25f,delegate()			                                    
								{
									Self = PlayerFactory.Create (AppConst.Player_Id);

									PlayerModel selfModel = Self.AddComponent<PlayerModel> ();

									Self.AddComponent<PlayerSensor> ();

									Self.AddComponent<PlayerTracker> ();

									Self.AddComponent<PlayerTimer>();

									// The language group must be loaded before the Contains and
									// Use calls below can resolve anything.
									LanguageHelper.Group = JsonHelper.FromJson<ETModel.Language.LanguageGroup>(www2.text); 

									// With no saved language, the device language is used when an
									// entry exists for it, otherwise ChineseSimplified, and the
									// choice is saved at once.
									if (string.IsNullOrEmpty(selfModel.Language))
									{
										SystemLanguage language =LanguageHelper.Contains(LanguageHelper.SystemLanguage)?LanguageHelper.SystemLanguage:SystemLanguage.ChineseSimplified;

										LanguageHelper.Use(language);

										selfModel.Language = LanguageHelper.ToString(language);

										PlayerModelHelper.Save(selfModel);
									}
									else 
									{
										SystemLanguage language = LanguageHelper.FromString(selfModel.Language);

										if (LanguageHelper.Contains(language))
										{
											LanguageHelper.Use(language);
										}
										else
										{
											// A saved language with no matching entry falls back
											// the same way and overwrites the saved value.
											language=LanguageHelper.Contains(LanguageHelper.SystemLanguage)?LanguageHelper.SystemLanguage:SystemLanguage.ChineseSimplified;

											LanguageHelper.Use(language);

											selfModel.Language = LanguageHelper.ToString(language);

											PlayerModelHelper.Save(selfModel);
										} 
									}

									// The pages register for language switches in their own Awake,
									// so they must exist before the App_Language_Switch
									// notification below fills their texts.
									Hall=Game.Scene.AddComponent<Lobby>();
									Hub=Game.Scene.AddComponent<GameHub>();
									Ads=Game.Scene.AddComponent<AdsHandler>();

									NotificationManager.Regist(NotificationType.App_Start,this);
									NotificationManager.Regist(NotificationType.Lobby_End,this);
									NotificationManager.Regist(NotificationType.Game_Start,this);
									NotificationManager.Regist(NotificationType.Game_Stop,this);

									NotificationManager.Notify(NotificationType.App_Language_Switch);

									// App_Start is sent last, after Main has registered for it, so
									// OnApp_Start runs for this notification.
									NotificationManager.Notify(NotificationType.App_Start);

								} 
							);
						}
					);
				}
			);
		}

		public void Destroy()
		{
			Log.Debug ("Destroy");
		}

		public void Start ()
		{
			
		}

		/// <summary>
		/// Notification types not listed in the switch are ignored.
		/// </summary>
		public void Handle(NotificationData data)
		{
			string type = data.Type;

			switch (type)
			{
			case NotificationType.App_Start:
				OnApp_Start ();
				break;
			case NotificationType.Lobby_End:
				OnLobby_End ();
				break;
			case NotificationType.Game_Start:
				OnGame_Start ();
				break;
			case NotificationType.Game_Stop:
				OnGame_Stop ();
				break;
			}
		}

		void OnApp_Start ()
		{ 
			PlayBanner ();

			Hall.Show ();
			Hub.Hide ();
		}

		void OnLobby_End()
		{
			Hall.Hide ();
			Hub.Show ();
		}

		void OnGame_Start ()
		{
			
		}

		void OnGame_Stop ()
		{
			Hub.Hide ();
			Hall.Show ();
		}

		void DoPlayBanner()
		{
			// The callback stops the banner and calls PlayBanner, which waits one second and shows
			// a new one, so the banner keeps being replaced.
			AdsManager.PlayBanner (BannerPosition.Bottom,delegate() {
				AdsManager.StopBanner();

				PlayBanner();
			});	
		}

		void PlayBanner()
		{
			// With ads disabled in the config, no banner is ever shown.
			if (Get ().Config.Ads) 
			{
				string timerId = "Wait_To_Play_Banner";
				
				UnityTimerManager.Get (timerId).Wait (1f, delegate() {

					DoPlayBanner ();

					// The named timer is removed after it fires, so the next PlayBanner call gets
					// a new one.
					UnityTimerManager.Remove (timerId);
				
				});
			}
		}
	}
}
