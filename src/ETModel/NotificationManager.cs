/*
 * Keeps a static publish/subscribe registry keyed by event-name strings. Regist appends a listener
 * to the list for a name and creates that list on first use. UnRegist removes one listener and
 * deletes the key once its list is empty. Notify calls Handle on each listener in registration
 * order, and logs instead when no one is registered. One dictionary is shared by every caller in
 * the process, and NotificationType holds the event-name constants passed as keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ETModel
{
	public class NotificationManager
	{
		/// <summary>
		/// A key is present only while its list holds at least one entry, because UnRegist deletes
		/// lists that become empty.
		/// </summary>
		static Dictionary<string, List<INotificationListener>> All = new Dictionary<string, List<INotificationListener>>();

		public static void Regist(string eventName, INotificationListener listener)
		{
			if (All.ContainsKey(eventName))
			{
				// Duplicates are not checked: a listener registered twice is called twice by
				// Notify and needs two UnRegist calls to be fully removed.
				All[eventName].Add(listener);
			}
			else
			{
				All.Add(eventName, new List<INotificationListener> { listener });
			}
		}

		public static void UnRegist(string eventName, INotificationListener listener)
		{
			if (All.ContainsKey(eventName))
			{
				var list = All[eventName];
				list.Remove(listener);

				if (list.Count == 0)
				{
					// After the last listener leaves, Notify for this name takes the log branch
					// instead of iterating an empty list.
					All.Remove(eventName);
				}
			}
			else
			{
				Debug.Log("There is no event named " + eventName);
			}
		}

		public static void Notify(string eventName, object content = null, string contentType = "")
		{
			if (All.ContainsKey(eventName))
			{
				var list = All[eventName];
				foreach (var i in list)
				{
					// Each listener gets its own NotificationData instance, but all of them carry
					// the same Content object reference.
					i.Handle(new NotificationData { Type = eventName, ContentType = contentType, Content = content });
				}
			}
			else
			{
				Debug.Log("There is no event named " + eventName);
			}
		}
	}

	public class NotificationData
	{
		public string Type;
		public string ContentType;
		public object Content;
	}

	public class NotificationType
	{
		public const string App_Start = "NotificationType_App_Start";

		public const string App_End = "NotificationType_App_End";

		public const string App_Language_Switch = "NotificationType_App_Language_Switch";

		public const string Lobby_Start = "NotificationType_Lobby_Start";

		public const string Lobby_End = "NotificationType_Lobby_End";

		public const string Game_Start = "NotificationType_Game_Start";

		public const string Game_End = "NotificationType_Game_End";

		public const string Game_Stop = "NotificationType_Game_Stop";

		public const string Game_Pause = "NotificationType_Game_Pause";

		public const string Game_Resume = "NotificationType_Game_Resume";

		public const string Game_Continue = "NotificationType_Game_Continue";

		public const string Player_Change_Score = "NotificationType_Player_Change_Score";

		public const string Player_Change_Gold = "NotificationType_Player_Change_Gold";
	}
}
