/*
 * Provides JSON helpers. Serialize uses JsonUtility. Deserialize<T> looks for a
 * JsonDeserializeAttribute declared directly on T; if it names a builder type, the builder is
 * created and its IJsonDeserializer<T> does the parsing. Otherwise JsonUtility.FromJson is used.
 */
using UnityEngine;
using System;

namespace IxvaTra
{
	public class JsonHelper
	{
		public static string Serialize(object obj)
		{
			return JsonUtility.ToJson (obj);
		}

		public static T Deserialize<T>(string str)
		{
			Type t = typeof (T);

			object[] objs = t.GetCustomAttributes (typeof(JsonDeserializeAttribute), false);

			if (objs != null && objs.Length > 0) 
			{
				JsonDeserializeAttribute attribute =objs [0] as JsonDeserializeAttribute;

				if (attribute != null && attribute.BuilderType != null) 
				{
					// The builder type needs a public parameterless constructor and must implement
					// IJsonDeserializer<T> for the cast below.
					object builder=Activator.CreateInstance (attribute.BuilderType);

					return (builder as IJsonDeserializer<T>).Deserialize (str);
				}
				else 
				{
					return JsonUtility.FromJson<T> (str); 
				}
			}
			else 
			{
				return JsonUtility.FromJson<T> (str);

			} 
		}

	}

	public class JsonDeserializeAttribute : Attribute
	{
		public JsonDeserializeAttribute(Type t)
		{
			BuilderType=t;
		}

		public Type BuilderType
		{
			get ;
			private set ;
		}
	}
}
