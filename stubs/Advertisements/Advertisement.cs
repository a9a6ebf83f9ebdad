// Stand-in for Unity Ads (UnityEngine.Advertisements): no video is played. Once initialised every zone
// is ready, and Show calls back at once with Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady(string zoneId)
		{
			return initialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
