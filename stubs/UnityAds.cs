// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service. No ad can be had here: no
// placement is ready until a test's own MakeReady call, and Initialize starts again with none.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

		public static void Initialize(string gameId) { ready.Clear(); }

		/// <summary>For tests only: the placement becomes ready, and showing it ends with result.</summary>
		public static void MakeReady(string placementId, ShowResult result) { ready[placementId] = result; }

		public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }

		public static void Show() { Show("video", null); }

		public static void Show(string placementId, ShowOptions options)
		{
			if (!ready.Remove(placementId, out ShowResult result)) return;
			Console.WriteLine("[ad] " + placementId + " " + result);
			options?.resultCallback?.Invoke(result);
		}
	}
}
