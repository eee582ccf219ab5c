using System;
using UnityEngine.Advertisements;

/// <summary>
/// Shows an ad when it is ready and hands its result to the callback.
/// </summary>
public static class Ads {
	public static void ShowAd(Action<ShowResult> callback){
		Show("video", callback);
	}

	public static void ShowRewardedAd(Action<ShowResult> callback){
		Show("rewardedVideo", callback);
	}

	static void Show(string placement, Action<ShowResult> callback){
		if (Advertisement.IsReady(placement)){
			Advertisement.Show(placement, new ShowOptions { resultCallback = callback });
		}
	}
}
