/*
 * Wraps Unity Ads. ShowAd plays the default placement and ShowRewardedAd plays rewardedVideo, each
 * only when ready; otherwise nothing happens. A finished rewarded ad logs an analytics event and
 * sends a reward request to the server, while skips and failures are only logged. CanGetReward
 * reports whether SysEnv.times is positive.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Message;

public class UnityAds : MonoBehaviour
{

    public UnityAds()
    {
    }

	public static bool CanGetReward(){
		return SysEnv.times>0;
	}

    // 简单的广告
    public static void ShowAd()
    {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
    }

    // 奖励广告
    public static void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private static void HandleShowResult(ShowResult result)
    {
        switch (result) {
        case ShowResult.Finished:
            Debug.Log("The ad was successfully shown.");
            SDKManager.LogEvent("ads_reward");
            AdvertisementsRewardReq p=new AdvertisementsRewardReq();
            Common.SendNewProto(p, true, false, 254);
            break;
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            SDKManager.LogEvent("ads_skipped");
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            SDKManager.LogEvent("ads_failed");
            break;
        }
    }
}
