/*
 * Keeps a static table of timed bonus events, indexed by their BonusEvents value, each with a
 * next-available time saved in ObscuredPrefs. The table is built lazily on first access.
 * CheckVisibility reports whether an event is available now, and ResetTime pushes its next time
 * forward by the event's delay and saves it.
 */
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TimelyEventsManager
{

	public class PlayerPrefsKeys
	{
		public const string LIFE_KEY = "LIFE_KEY";
	}

	public class RefreshTime
	{
		public const float LIFE_TIME = 1000; //1000 Seconds
	}

	public enum BonusEvents
	{
		None=0,
		Life,
	}

	static BonusEventState[] bonusEventInfo = null;

	public static void Initilize()
	{
		// Entry positions must equal the enum values, since every lookup indexes the array by
		// casting the enum to int.
		bonusEventInfo = new BonusEventState[2]
			{
				new BonusEventState(BonusEvents.None, 0, null, 0),
				new BonusEventState(BonusEvents.Life, 1, PlayerPrefsKeys.LIFE_KEY, RefreshTime.LIFE_TIME)
			};
	}

	public class BonusEventState
	{
		public BonusEvents eventName;
		public ObscuredInt numCoins;
		public DateTime nextTime;
		public string key;
		public float refreshDelayInSeconds;
		
		public BonusEventState(BonusEvents eventName, ObscuredInt numCoins, string key, float refreshDelayInSeconds)
		{
			this.eventName = eventName;
			this.numCoins = numCoins;
			this.key = key;
			// With no saved key the event is available immediately. The stored string is written and
			// parsed in the invariant culture, so a change of device language or region still reads it.
			nextTime = DateTime.Parse(ObscuredPrefs.GetString(key, UnbiasedTime.Instance.Now().ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
			this.refreshDelayInSeconds = refreshDelayInSeconds;
		}
	}

	public static BonusEventState[] BonusEventInfo
	{
		get
		{
			if (bonusEventInfo == null)
				Initilize();
			return bonusEventInfo;
		}
	}

	public static DateTime GetNextFireTime(BonusEvents bonusEventValue)
	{
		var currentState = BonusEventInfo[((int)bonusEventValue)];
		return currentState.nextTime;
	}

	public static bool CheckVisibility(BonusEvents bonusEventValue)
	{
		var currentState = BonusEventInfo[((int)bonusEventValue)];
		// None is always available.
		if (bonusEventValue != BonusEvents.None)
		{
			if (currentState.nextTime > UnbiasedTime.Instance.Now())
			{
				return false;
			}
		}
		return true;
	}

	public static void ResetTime(BonusEvents eventName)
	{
		ResetTime((int)eventName);	
	}

	/// <summary>
	/// index must be 0 or 1. Any other value throws IndexOutOfRangeException.
	/// </summary>
	public static void ResetTime(int index)
	{
		// The first read goes through the property so that the table exists before the field is
		// used. For Life reset at 12:00:00, the next time becomes 12:16:40.
		BonusEventInfo[index].nextTime = UnbiasedTime.Instance.Now().AddSeconds(bonusEventInfo[index].refreshDelayInSeconds);
		// None has no key and is never saved.
		if (bonusEventInfo[index].key != null)
		{
			ObscuredPrefs.SetString(bonusEventInfo[index].key, bonusEventInfo[index].nextTime.ToString(CultureInfo.InvariantCulture));
		}
	}
}
