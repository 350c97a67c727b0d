// Stand-in for Unity Ads: a rewarded ad is always ready, and showing one ends with ShowResult.Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static bool isSupported => true;
		public static bool testMode;
		public static void Initialize(string gameId, bool testMode) { }
		public static bool IsReady(string placementId) => true;
		public static void Show(string placementId, ShowOptions options) => options.resultCallback(ShowResult.Finished);
	}
}
