/*
 * Wraps the Umeng analytics API in static calls. Init starts the SDK and sets logging, and SignIn
 * and SignOff forward profile sign-in and sign-off. Both Event overloads convert GameAgentData
 * pairs into a string dictionary before sending. Track has an empty body.
 */
using UnityEngine;
using System.Collections.Generic;
using Umeng;

public sealed class GameAgent 
{

	public static void Init(bool logEnabled)
	{
		Analytics.Start();
		Analytics.SetLogEnabled(logEnabled);
	}

	public static void SignIn(string userId, string platform)
	{
		GA.ProfileSignIn(userId, platform);
	}

	public static void SignOff()
	{
		GA.ProfileSignOff();
	}

	public static void Event(string eventName, params GameAgentData[] kvps)
	{
		if(kvps == null || kvps.Length == 0)
		{
			// With no pairs, the event is sent without a dictionary.
			Analytics.Event(eventName );
		}
		else
		{
			Dictionary<string, string> kvpsDic = new Dictionary<string, string>();

			foreach(GameAgentData data in kvps)
			{
				// The indexer overwrites existing keys, so a repeated key keeps its last value.
				kvpsDic[data.Key] = data.Value;
			}

			Analytics.Event(eventName, kvpsDic);
		}
	}

	public static void Event(string eventName, int value, params GameAgentData[] kvps)
	{
		// Unlike the other overload, an empty pair list still sends an empty dictionary along with
		// the value.
		Dictionary<string, string> kvpsDic = new Dictionary<string, string>();

		foreach(GameAgentData data in kvps)
		{
			kvpsDic[data.Key] = data.Value;
		}

		Analytics.Event(eventName, kvpsDic, value);
	}


	public static void Track(string eventName, params GameAgentData[] kvps)
	{


	}

}


public class GameAgentData
{
	public string Key;
	public string Value;
}
