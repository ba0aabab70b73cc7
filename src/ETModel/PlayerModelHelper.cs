/*
 * Persists a PlayerModel as JSON in a single file under Application.persistentDataPath using
 * JsonUtility. Save overwrites the file with the whole serialized model. Read parses into a
 * temporary instance and copies the listed fields into the caller's model, so unlisted fields such
 * as Duration and Obj keep their values. A missing file or a parse error is logged rather than
 * thrown.
 */
using UnityEngine;
using System;
using System.IO;

namespace ETModel
{
	public static class PlayerModelHelper {

		/// <summary>
		/// Computed once, when the class is first used.
		/// </summary>
		public static string FilePath = Application.persistentDataPath + "/player.data";

		public static void Save(PlayerModel model)
		{
			if (model != null) 
			{
				// This StreamWriter constructor creates the file or truncates an existing one, so
				// each save fully replaces the previous data.
				using (StreamWriter sw = new StreamWriter (FilePath)) 
				{
					string json = Serialize (model);

					Log.Debug (json);

					sw.Write (json);
				}
			}
			else 
			{
				Log.Warning ("model == null");
			} 

		}

		public static void Read(PlayerModel model)
		{
			Log.Debug(FilePath);

			if (File.Exists (FilePath)) 
			{
				try
				{
					using (StreamReader sr = new StreamReader (FilePath)) 
					{
						string json = sr.ReadToEnd ();

						// Fields are copied one by one, so the caller's model object stays the
						// same instance instead of being swapped for the parsed one.
						PlayerModel dataModel = Deserialize (json);

						model.Id = dataModel.Id;
						model.Name = dataModel.Name;
						model.Sex = dataModel.Sex;
						model.Score = dataModel.Score;
						model.Gold = dataModel.Gold;
						model.HighestScore_Normal = dataModel.HighestScore_Normal;
						model.HighestScore_Challenge = dataModel.HighestScore_Challenge;
						model.PassGuide = dataModel.PassGuide;
						model.HeadUrl=dataModel.HeadUrl;
						model.Language=dataModel.Language;
					}
				}
				catch(Exception e)
				{
					Log.Error (e);
				}
			} 
			else 
			{
				Log.Warning (FilePath + ", is not exist!");
			}
		}

		public static string Serialize(PlayerModel model)
		{
			return JsonUtility.ToJson (model);
		}	

		public static PlayerModel Deserialize(string str)
		{
			return (PlayerModel)JsonUtility.FromJson(str,typeof(PlayerModel));
		}
	}
}
