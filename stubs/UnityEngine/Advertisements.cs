// Stand-in for Unity Ads (UnityEngine.Advertisements): not supported here and no ad ready unless a test says so.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported;

		// Set by a test; Show keeps the options so a test can give the result the network would.
		public static bool ready;
		public static ShowOptions shownOptions;

		public static void Initialize (string appId, bool testMode)
		{
		}

		public static bool IsReady ()
		{
			return ready;
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			shownOptions = options;
		}
	}
}
