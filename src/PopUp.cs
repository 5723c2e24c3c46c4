/*
 * Runs a one-button dialog whose behavior depends on an action key given to setPopUp. PopUpAction
 * compares that key against fixed strings and then does one of these: grant or charge cash through
 * Constants, add missiles, mark vehicles, start a daily spin, open the store or request a rewarded
 * video. Afterward it refreshes the top-bar cash display and closes. The top bar is found once in
 * Start, so PopUpAction depends on Start having run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour
{
	public Text title;

	public Text msg;

	public Text buttonText;

	public string action;

	public GameObject videobtn;

	public AudioClip clicked;

	public AudioClip popupSound;

	private TopBarUI topBarUI;

	private void Start()
	{
		topBarUI = UnityEngine.Object.FindObjectOfType<TopBarUI>();
	}

	public void setPopUp(string label, string des, string btnText, string act)
	{
		action = act;
		title.text = label;
		msg.text = des;
		buttonText.text = btnText;
		// Only the store key turns the video button on; other keys leave it as it is.
		if (action.Equals("StoreButton"))
		{
			videobtn.SetActive(true);
		}
	}

	private void WatchVedioCallBack(RewardVideoResults result, RewardType type, int rewardAmount)
	{
		// The handler unsubscribes on the first callback whatever the result, so each request gets
		// one answer. A result that is not a completed cash reward leaves the popup open and
		// grants nothing.
		AdsManager.Instance.OnRewardedVideoCallBack -= WatchVedioCallBack;
		if (result.Equals(RewardVideoResults.Completed) && type.Equals(RewardType.Cash))
		{
			Constants.SetTotalCash(rewardAmount);
			UIUpdate();
			closePopUp();
		}
	}

	public void PopUpAction()
	{
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.ButtonClick();
		}
		if (action.Equals("watch_video"))
		{
			// With no AdsManager instance nothing happens, and the popup stays open.
			if (AdsManager.Instance != null)
			{
				AdsManager.Instance.OnRewardedVideoCallBack += WatchVedioCallBack;
				AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.Cash, 100);
			}
		}
		else if (action.Equals("StoreButton"))
		{
			topBarUI.StoreBtnPressed();
			closePopUp();
		}
		else if (action.Equals("Congrats"))
		{
			Constants.SetTotalCash(100);
			topBarUI.TotalCashUI();
			closePopUp();
		}
		else if (action.Equals("Close"))
		{
			closePopUp();
		}
		else if (action.Equals("MissilePack0"))
		{
			// Missile packs pass a negative cash amount; for example, pack 1 passes -5000 and adds
			// 10 missiles.
			Constants.SetTotalCash(-2000);
			topBarUI.TotalCashUI();
			Constants.SetTotalMissile(3);
			closePopUp();
		}
		else if (action.Equals("MissilePack1"))
		{
			Constants.SetTotalCash(-5000);
			topBarUI.TotalCashUI();
			Constants.SetTotalMissile(10);
			closePopUp();
		}
		else if (action.Equals("MissilePack2"))
		{
			Constants.SetTotalCash(-9000);
			topBarUI.TotalCashUI();
			Constants.SetTotalMissile(15);
			closePopUp();
		}
		else if (action.Equals("Vehicle_1"))
		{
			// Stores 0 under the vehicle's key and charges its price. VehicleSelection then
			// redraws before the cash display updates.
			PlayerPrefs.SetInt("VehicleBuy_1", 0);
			Constants.SetTotalCash(-1500);
			UnityEngine.Object.FindObjectOfType<VehicleSelection>().VehicleUI();
			topBarUI.TotalCashUI();
			closePopUp();
		}
		else if (action.Equals("Vehicle_2"))
		{
			PlayerPrefs.SetInt("VehicleBuy_2", 0);
			Constants.SetTotalCash(-10000);
			UnityEngine.Object.FindObjectOfType<VehicleSelection>().VehicleUI();
			topBarUI.TotalCashUI();
			closePopUp();
		}
		else if (action.Equals("Vehicle_3"))
		{
			PlayerPrefs.SetInt("VehicleBuy_3", 0);
			Constants.SetTotalCash(-25000);
			UnityEngine.Object.FindObjectOfType<VehicleSelection>().VehicleUI();
			topBarUI.TotalCashUI();
			closePopUp();
		}
		else if (action.Equals("Vehicle_4"))
		{
			PlayerPrefs.SetInt("VehicleBuy_4", 0);
			Constants.SetTotalCash(-55000);
			UnityEngine.Object.FindObjectOfType<VehicleSelection>().VehicleUI();
			topBarUI.TotalCashUI();
			closePopUp();
		}
		// A separate if chain starts here. A key can equal only one string, so at most one branch
		// across all chains runs.
		if (action.Equals("Notification"))
		{
			Constants.SetTotalCash(100);
			closePopUp();
		}
		else if (action.Equals("FreeSpinVideo"))
		{
			closePopUp();
		}
		else if (action.Equals("IncCash"))
		{
			Constants.SetTotalCash(100);
			topBarUI.TotalCashUI();
			closePopUp();
		}
		else if (action.Equals("playSpin"))
		{
			UnityEngine.Object.FindObjectOfType<DailySpinUIController>().checkAndSpin();
			closePopUp();
		}
		if (action.Equals("ok"))
		{
			closePopUp();
		}
		if (action.Equals("FreeCashOk"))
		{
			Constants.SetTotalCash(100);
			topBarUI.TotalCashUI();
			closePopUp();
		}
	}

	public void showRewardedAd()
	{
	}

	private void UIUpdate()
	{
		topBarUI.TotalCashUI();
	}

	public void closePopUp()
	{
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.ButtonClick();
		}
		// closePopUp plays the button click as well, and the object is destroyed 0.2 seconds after
		// the call rather than at once.
		UnityEngine.Object.Destroy(base.gameObject, 0.2f);
	}
}
