// Stand-in for GameAnalytics (GameAnalyticsSDK), an analytics service: it keeps and prints each call.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static readonly List<string> events = new List<string>();

		/// <summary>
		/// Records and prints; the SDK sends events.
		/// </summary>
		static void Keep(string e)
		{
			events.Add(e);
			Console.WriteLine("[analytics] " + e);
		}

		public static void Initialize() { Keep("Initialize"); }
		public static void NewDesignEvent(string eventName) { Keep(eventName); }
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, int score)
		{
			Keep(status + ":" + progression01 + ":" + progression02 + ":" + score);
		}
	}
}
