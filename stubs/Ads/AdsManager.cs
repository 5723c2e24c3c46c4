// Stand-in for the game's ads plug-in: AdsManager, which would show banners, interstitials and
// rewarded videos from the ad networks. This one shows no ad: it logs the request, keeps whether
// the banner is up, and answers a rewarded video at once as not completed, unless
// nextRewardedVideoResult was set to another answer.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;

	public delegate void RewardedVideoCallBack (RewardVideoResults result, RewardType type, int rewardAmount);
	public event RewardedVideoCallBack OnRewardedVideoCallBack;

	// Whether a banner is up.
	public bool bannerShown = false;
	// The interstitial placements asked for, in order.
	public List<string> interstitialRequests = new List<string> ();
	// The answer the next rewarded video gives; it goes back to Failed once given.
	public RewardVideoResults nextRewardedVideoResult = RewardVideoResults.Failed;

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}

	void OnDestroy () {
		if (Instance == this)
			Instance = null;
	}

	public void ShowBanner () {
		bannerShown = true;
		Debug.Log ("Ads: banner shown (no ad in this build)");
	}

	public void HideBanner () {
		bannerShown = false;
		Debug.Log ("Ads: banner hidden");
	}

	public void OnHomeButton () {
		Interstitial ("HomeButton");
	}

	public void OnExitScreen () {
		Interstitial ("ExitScreen");
	}

	public void OnSettingsScreen () {
		Interstitial ("SettingsScreen");
	}

	public void OnMoreGames () {
		Interstitial ("MoreGames");
	}

	public void OnLoading () {
		Interstitial ("Loading");
	}

	public void ShowChartBoost_Interstitial () {
		Interstitial ("ChartBoost");
	}

	public void ShowUnityAds_RewardedVideo (RewardType type, int rewardAmount) {
		RewardVideoResults result = nextRewardedVideoResult;
		nextRewardedVideoResult = RewardVideoResults.Failed;
		Debug.Log ("Ads: rewarded video for " + rewardAmount + " " + type + ": " + result);
		if (OnRewardedVideoCallBack != null)
			OnRewardedVideoCallBack (result, type, rewardAmount);
	}

	private void Interstitial (string placement) {
		interstitialRequests.Add (placement);
		Debug.Log ("Ads: interstitial at " + placement + " (no ad in this build)");
	}
}
