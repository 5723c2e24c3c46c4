/*
 * Shows the saved cash total, opens the store and offers a rewarded video worth VideoCash.
 * WatchVideo subscribes to the ads manager's callback before asking for the video, because the
 * answer can arrive during the request itself. A completed cash reward passes 100 to
 * Constants.SetTotalCash, then the label is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarUI : MonoBehaviour
{
    public Text totalCash;
    public GameObject storeUI;

    private const int VideoCash = 100;

    void Start()
    {
        TotalCashUI();
    }

    public void TotalCashUI()
    {
        totalCash.text = Constants.GetTotalCash().ToString();
    }

    public void StoreBtnPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        storeUI.SetActive(true);
    }

    public void WatchVideo()
    {
        // With no ads manager in the scene, the button does nothing.
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnRewardedVideoCallBack += WatchVideoCallBack;
            AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.Cash, VideoCash);
        }
    }

    void WatchVideoCallBack(RewardVideoResults result, RewardType type, int rewardAmount)
    {
        // One answer per request, so a later video can't credit this one twice.
        AdsManager.Instance.OnRewardedVideoCallBack -= WatchVideoCallBack;
        // Skipped or failed videos, and other reward types, pay nothing.
        if (result.Equals(RewardVideoResults.Completed) && type.Equals(RewardType.Cash))
        {
            Constants.SetTotalCash(VideoCash);
            TotalCashUI();
            print("Video cash :" + VideoCash);
        }
    }
}
