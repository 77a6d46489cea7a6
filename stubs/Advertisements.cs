// Stand-in for Unity Ads (UnityEngine.Advertisements): this machine is no ad platform, so no ad is shown
// and every Show answers Failed.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return false; } }

		public static void Initialize(string appId, bool testMode) { }

		public static void Show(string zoneId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Failed);
		}
	}
}
