// Stand-in for Unity Ads, an ad service that can't be reached here. Every placement is ready; Show
// prints one line and reports at once `result`: Finished, a test ad watched to its end, unless a
// test sets another.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions
{
	public Action<ShowResult> resultCallback;
}

public static class Advertisement
{
	public static ShowResult result = ShowResult.Finished;

	public static bool IsReady(string placementId) => true;

	public static void Show(string placementId, ShowOptions options)
	{
		Console.WriteLine("Ad: " + placementId + ", " + result);
		options.resultCallback?.Invoke(result);
	}
}
